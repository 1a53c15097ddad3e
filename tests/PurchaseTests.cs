/*
 * Checks in-app purchases and what they unlock, through the store UI and through the config
 * holders from the Zenject container. Own marks a product as bought by setting its IsPurchased
 * before a holder is asked. The UI tests follow a purchase from the store screen through its log
 * lines to the menu, the panel and the shelves.
 */
using System.Linq;
using Shopping.Categories;
using Store;
using UnityEngine;
using Xunit;
using Zenject;
using static CharacterID;

public class PurchaseTests
{
	static T Get<T>() => ProjectContext.Container.Resolve<T>();

	/// <summary>
	/// The product's store id string, used to find its purchase and answer lines in the output.
	/// </summary>
	static string Id(InAppProduct p) => Get<InAppDictionary>().GetObject(p).InAppId;

	static void Own(InAppProduct? p)
	{
		// A null product means nothing bought, so nothing is set.
		if (p != null) Get<InAppDictionary>().GetObject<NonConcumableProductData>(p.Value).IsPurchased.Value = true;
	}

	[Fact]
	public void UnpaidPurchaseUnlocksNothingDeclineWalksTheShopperOut()
	{
		ChooseRun.Cycle1();
		// Kompot's offer opens; Buy shows the store connection screen, which is gone 0.6 s later.
		var o = PlayOn.Run(ChooseRun.Choose("Kompot"), "wait 0.5", "tap Buy", "look");
		Assert.Contains("ConnectionToStore(Clone)/Screen", o);
		o = PlayOn.Run("wait 0.6", "look");
		Assert.DoesNotContain("ConnectionToStore", o);
		// The purchase comes back unpaid, the offer keeps its Buy button, the panel keeps the paid
		// icon and no answer line is printed.
		Assert.Contains("purchase " + Id(InAppProduct.Characters) + ": unpaid", o);
		Assert.Contains("BuyCharacters(Clone)/Buy", o);
		Assert.Contains("Item4/IconPaid", o);
		Assert.DoesNotContain("answers purchase", o);
		// Closing the offer sends Kompot out: his panel item fails, his state becomes
		// PaidMoveOutFromStore and no popup follows.
		o = PlayOn.Run("tap Close", "wait 20", "look");
		Assert.Contains("sound s_doorOpen1", o);
		Assert.Contains("Item4/BgFail", o);
		Assert.Equal(CycleCharacterConfigState.PaidMoveOutFromStore, ChooseRun.Saved.CycleCharactersConfig[3].State);
		Assert.DoesNotContain("PopupCamera", o);
	}

	[Fact]
	public void PaidFullVersionClosesHidesLogsAndFreesShoppersAndShelves()
	{
		Play.Run("--seed 1");
		// With PaysForTests set the purchase comes back paid instead.
		GooglePlayInAppManager.PaysForTests = true;
		ChooseRun.Save(1, false, (Pirozhok, CycleCharacterConfigState.NotCompleted), (Pryanik, CycleCharacterConfigState.NotCompleted), (Kompot, CycleCharacterConfigState.NotCompleted));
		var o = PlayOn.Run("wait 2.5", "tap FullVersion", "wait 0.5", "tap Buy", "wait 1", "look");
		Assert.Contains("purchase " + Id(InAppProduct.FullVersion) + ": paid", o);
		Assert.Contains("answers purchase " + Id(InAppProduct.FullVersion) + " (FullVersion, NonConcumableProductData) 169 ₽ success", o);
		Assert.Contains("banner hidden", o);
		// Only the printout from the last MainMenu/Title on is checked, which is the state after
		// the purchase.
		var menu = o.Substring(o.LastIndexOf("MainMenu/Title"));
		Assert.DoesNotContain("BuyFullVersion", menu);
		Assert.DoesNotContain("MainMenu/FullVersion", menu);
		o = PlayOn.Run("tap Play", "wait 3", "look");
		// In the new cycle no shelf lock, sign or shopper icon remains, and going Back shows no
		// banner.
		Assert.DoesNotContain("shelf_lock", o);
		Assert.DoesNotContain("sign_", o);
		Assert.DoesNotContain("icon_", o);
		Assert.DoesNotContain("banner shown", PlayOn.Run("tap Back", "wait 3"));
	}

	// Either the full version or the characters purchase makes every shopper Free.
	[Theory]
	[InlineData(null, Pryanik, CharacterStatus.Ads)]
	[InlineData(null, Kompot, CharacterStatus.InApp)]
	[InlineData(null, Shurup, CharacterStatus.Free)]
	[InlineData(InAppProduct.Shelves, Kompot, CharacterStatus.InApp)]
	[InlineData(InAppProduct.Characters, Kompot, CharacterStatus.Free)]
	[InlineData(InAppProduct.FullVersion, Pryanik, CharacterStatus.Free)]
	public void StatusIsFreeOnceCharactersOrFullVersionIsBought(InAppProduct? bought, CharacterID c, CharacterStatus status)
	{
		// An empty option string splits to no arguments, so the host starts with its defaults.
		Play.Run("");
		Own(bought);
		Assert.Equal(status, Get<CharacterConfigHolder>().Status(c));
	}

	// Default shelves are open; cycle shelves open in config order once their cycle is reached;
	// purchase shelves only by the shelves or full version purchase, which opens every shelf.
	[Theory]
	[InlineData(null, false)]
	[InlineData(InAppProduct.Characters, false)]
	[InlineData(InAppProduct.Shelves, true)]
	[InlineData(InAppProduct.FullVersion, true)]
	public void ShelvesUnlockByCycleInOrderOrAllByPurchase(InAppProduct? bought, bool all)
	{
		Play.Run("");
		Own(bought);
		var h = Get<ShelfConfigHolder>();
		// Bread is a default shelf and None is never a shelf, whatever was bought.
		Assert.True(h.IsUnlocked(CategoryIDs.Bread));
		Assert.False(h.IsUnlocked(CategoryIDs.None));
		Assert.Equal(all, h.IsUnlocked(CategoryIDs.Toy));
		Assert.Equal(all, h.IsUnlocked(CategoryIDs.Tea));
		// Traced: cycle 0 gives no shelf and cycle 3 gives CannedFood first; after UnlockShelf(1)
		// opens CannedFood, cycle 2 gives none and cycle 3 gives Tea. When every shelf is already
		// open, cycle 3 gives None.
		Assert.Equal(CategoryIDs.None, h.FindShelfForUnlock(0));
		Assert.Equal(all ? CategoryIDs.None : CategoryIDs.CannedFood, h.FindShelfForUnlock(3));
		h.UnlockShelf(1);
		Assert.True(h.IsUnlocked(CategoryIDs.CannedFood));
		Assert.Equal(CategoryIDs.None, h.FindShelfForUnlock(2));
		Assert.Equal(all ? CategoryIDs.None : CategoryIDs.Tea, h.FindShelfForUnlock(3));
		Assert.Equal(all, h.IsUnlocked(CategoryIDs.Tea));
	}

	[Fact]
	public void StoreOffersEveryActiveProductAndFindsItById()
	{
		Play.Run("");
		var d = Get<InAppDictionary>();
		// The id array lists the three products in the order FullVersion, Characters, Shelves, and
		// each id maps back to its product.
		Assert.Equal(new[] { InAppProduct.FullVersion, InAppProduct.Characters, InAppProduct.Shelves }, d.GetProductIdArray().Select(i => d.GetDataByInAppId(i).InApp));
		// An id the dictionary does not hold gives null.
		Assert.Null(d.GetDataByInAppId(Id(InAppProduct.FullVersion) + ".unknown"));
	}
}
