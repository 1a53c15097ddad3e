/*
 * Suppresses ad banners once the full-version product is owned. Showing is skipped while it is
 * owned, and the purchase handler hides banners when full version has just become owned.
 */
using UnityEngine;
using Advertisment.Additional;
using Store;
using Zenject;

public class BannerController : AdvertismentBannerController
{
	// Injects
	[Inject]
	private InAppDictionary _inappDictionary;

	// Functionality
	protected override void ShowBanners()
	{
		var fullGameData = _inappDictionary.GetObject<NonConcumableProductData>(InAppProduct.FullVersion);
		var isLockScreenPurchased = fullGameData.IsPurchased.Value;
		if (isLockScreenPurchased)
			return;
		base.ShowBanners();
	}

	/// <summary>
	/// Runs for any product, so the full-version flag is re-read rather than the argument checked.
	/// </summary>
	protected override void PurchaseSuccessesHandler(InAppProduct inAppProduct)
	{
		var fullGameData = _inappDictionary.GetObject<NonConcumableProductData>(InAppProduct.FullVersion);
		var isLockScreenPurchased = fullGameData.IsPurchased.Value;
		if (isLockScreenPurchased) {
			HideBanners();
		}
	}
}
