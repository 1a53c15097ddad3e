/*
 * Reports each successful in-app purchase to Answers. Initialize must run first, because it is
 * what subscribes to the purchase event.
 */
using Fabric.Answers;
using Store;
using Zenject;

public class FabricPurchaseEventTracker : IInitializable
{
    [Inject]
    private InAppDictionary _inappDictionary;
    [Inject]
    private InAppController _inappController;

    private void PurchaseSuccess(InAppProduct product)
    {
        // The product is read as non-consumable. The price is converted to decimal, and the
        // purchase is logged as successful, with its enum name and store ID.
        NonConcumableProductData data = _inappDictionary.GetObject<NonConcumableProductData>(product);
        Answers.LogPurchase((decimal)data.Price, data.CurrencyCode, true, data.InApp.ToString(), "NonConcumableProductData", data.InAppId);
    }

    public void Initialize()
    {
        _inappController.OnPurchaseSuccesses += PurchaseSuccess;
    }
}
