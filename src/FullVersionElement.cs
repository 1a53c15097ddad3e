/*
 * Hides this object once the full version is owned. It checks when enabled, and again after every
 * successful purchase while enabled.
 */
using Store;
using UnityEngine;
using Zenject;

public class FullVersionElement : MonoBehaviour
{
    [Inject]
    private InAppController _inappController;
    [Inject]
    private InAppDictionary _inappDictionary;

    private void Calculate()
    {
        NonConcumableProductData data = _inappDictionary.GetObject<NonConcumableProductData>(InAppProduct.FullVersion);
        bool isPurchased = data.IsPurchased.Value;

        if (isPurchased)
            gameObject.SetActive(false);
    }

    /// <summary>
    /// Any product's purchase triggers a recheck, but only the full-version flag decides the
    /// outcome.
    /// </summary>
    private void OnPurchaseSuccess(InAppProduct inappProduct)
    {
        Calculate();
    }
    private void OnEnable()
    {
        // The subscription happens before the immediate check. Deactivating inside Calculate runs
        // OnDisable, which removes the handler again.
        _inappController.OnPurchaseSuccesses += OnPurchaseSuccess;
        Calculate();
    }
    private void OnDisable()
    {
        _inappController.OnPurchaseSuccesses -= OnPurchaseSuccess;
    }
}
