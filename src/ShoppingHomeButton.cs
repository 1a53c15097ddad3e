/*
 * Home button that shows an interstitial ad when one is available and the full version is not
 * purchased, and loads the level once that ad closes. In every other case it loads the level
 * directly. Loading marks the current character's cycle entry as ExitWithoutFinish.
 */
using UnityEngine;
using Zenject;

public class ShoppingHomeButton : LevelChangerButton
{
    [Inject] private Store.InAppDictionary _inappDictionary;
    [Inject] private CycleCharacterConfigHolder _cycleHolder;
    
    protected override void ButtonAction()
    {
        bool adsDisabled = _inappDictionary.GetObject<Store.NonConcumableProductData>(Store.InAppProduct.FullVersion).IsPurchased.Value;
        if (!adsDisabled && SingletonMonoBehaviour<AdvertismentController>.Instance.IsAvailable(Advertisment.AdType.Interstitial))
        {
            SingletonMonoBehaviour<AdvertismentController>.Instance.Show(Advertisment.AdType.Interstitial);
        }
        else
        {
            LoadLevel();
        }

        // The collider is turned off after the first tap, so the action cannot run again while the
        // ad or the level load is pending.
        Collider.enabled = false;
    }

    private void OnAdvertismentClose(Advertisment.AdType adType)
    {
        if (adType == Advertisment.AdType.Interstitial)
        {
            LoadLevel();
        }
    }

    protected override void LoadLevel()
    {
        _cycleHolder.CurrentGameplayCycle.CycleCharactersConfig.Find(obj => obj.Character == GameSettings.Character).State = CycleCharacterConfigState.ExitWithoutFinish;
        base.LoadLevel();
    }

    protected override void OnEnable()
    {
        SingletonMonoBehaviour<AdvertismentController>.Instance.OnClosed += OnAdvertismentClose;
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        SingletonMonoBehaviour<AdvertismentController>.Instance.OnClosed -= OnAdvertismentClose;
        base.OnDisable();
    }
}
