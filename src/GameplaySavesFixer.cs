/*
 * On Start, repairs the character states of the current gameplay cycle and then saves the cycle.
 * The order matters: JustCompleted entries are first marked Completed. Any other entry whose
 * bought products are non-empty and all Bought is then marked Completed, and the cycle is flagged
 * to unlock something.
 */
using Shopping.Products;
using Shopping.ShoppingList;
using UnityEngine;
using Zenject;

public class GameplaySavesFixer : MonoBehaviour
{
    [Inject]
    private CycleCharacterConfigHolder _cycleHolder;
    private void Start()
    {
        _cycleHolder.CurrentGameplayCycle.CycleCharactersConfig.ForEach(obj => {
            if(obj.State == CycleCharacterConfigState.JustCompleted)
            {
                obj.State = CycleCharacterConfigState.Completed;
            }

            // Entries with a null or empty product list are skipped here, so they are never
            // promoted. Entries that were JustCompleted are already Completed at this point, so
            // they do not set ShouldUnlockSomething.
            if(!obj.BoughtProducts.IsNullOrEmpty())
            {
                if (obj.BoughtProducts.TrueForAll(obj2 => obj2.Status == ProductStatus.Bought))
                {
                    if(obj.State != CycleCharacterConfigState.Completed)
                    {
                        obj.State = CycleCharacterConfigState.Completed;
                        _cycleHolder.CurrentGameplayCycle.ShouldUnlockSomething = true;
                    }
                }
            }
        });
        // The cycle is saved even when no entry changed.
        _cycleHolder.SaveCycle();
    }
}
