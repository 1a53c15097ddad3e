/*
 * Builds saved games straight into prefs and reaches the choose-character screen the way a user
 * does, then checks which shoppers it offers and what choosing each one opens. ChooseRun writes a
 * GameplayCycle as JSON under the game's key after Play.Run has started the host and before Play
 * is tapped, and Saved reads the entry back to see what the game changed. The theories cover the
 * end of a cycle: a JustCompleted shopper walks out, an owed unlock pops up and the
 * completed-cycle count rises.
 */
using System.Collections.Generic;
using System.Linq;
using ChooseCharacter.Shelf;
using Newtonsoft.Json;
using Shopping.Products;
using Shopping.ShoppingList;
using UnityEngine;
using Xunit;
using static CharacterID;
using S = CycleCharacterConfigState;

// A saved game as the game keeps it in prefs, and the choose screen reached the user's way.
public static class ChooseRun
{
	/// <summary>
	/// Save and Saved both go through this key, so Saved reads back what the game wrote over Save's
	/// data.
	/// </summary>
	static readonly string Key = "Common.GameplayCycleData".EncryptToBase64();

	// A JustCompleted shopper gets a fully bought basket.
	public static void Save(int number, bool owes, params (CharacterID c, S s)[] cs) => Save(number, owes,
		cs.Select(x => new CycleCharacterConfig(x.c) { State = x.s, BoughtProducts = x.s == S.JustCompleted ? Basket(ProductStatus.Bought) : null }).ToArray());

	/// <summary>
	/// Overwrites the whole cycle at once: the shopper list, the cycle number and whether an unlock
	/// is still owed (ShouldUnlockSomething).
	/// </summary>
	public static void Save(int number, bool owes, params CycleCharacterConfig[] cs) =>
		PlayerPrefs.SetString(Key, JsonConvert.SerializeObject(new GameplayCycle(cs.ToList(), number) { ShouldUnlockSomething = owes }));

	/// <summary>
	/// Deserialized anew on each read, so it shows the game's latest save and not objects the test
	/// still holds.
	/// </summary>
	public static GameplayCycle Saved => JsonConvert.DeserializeObject<GameplayCycle>(PlayerPrefs.GetString(Key));

	// Products of the categories Bread, CannedFood, Fish, ... (id 0) with these statuses.
	public static List<ShoppingListProduct> Basket(params ProductStatus[] s) =>
		s.Select((st, i) => new ShoppingListProduct { Category = (Shopping.Categories.CategoryIDs)(i + 1), Status = st }).ToList();

	/// <summary>
	/// Marks CannedFood and Tea unlocked, the two shelves FindShelfForUnlock hands out in
	/// PurchaseTests, so an owed shelf has none left to give.
	/// </summary>
	public static void ShelvesDone()
	{
		foreach (var c in new[] { "CannedFood", "Tea" }) PlayerPrefs.SetInt(("Shelves.Unlocked." + c).EncryptToBase64(), 1);
	}

	// Cycle 1 waiting (Pirozhok Free, Pryanik and Vafelka Ads, Kompot InApp), then Play.
	public static string Cycle1()
	{
		Play.Run("--seed 1");
		Save(1, false, (Pirozhok, S.NotCompleted), (Pryanik, S.NotCompleted), (Vafelka, S.NotCompleted), (Kompot, S.NotCompleted));
		// 2.5 s covers the launch into MainMenu, which LaunchTests sees after 2 s; 3 s after Play
		// the choose screen is up.
		return PlayOn.Run("wait 2.5", "tap Play", "wait 3");
	}

	/// <summary>
	/// A shopper hangs at Pivot/&lt;name&gt; two levels below its shelf, so the grandparent is the
	/// shelf; it is looked up on every call because a shopper can move to another shelf.
	/// </summary>
	public static GameObject ShelfOf(string shopper) => Host.Find("Pivot/" + shopper).transform.parent.parent.gameObject;

	/// <summary>
	/// Targets that shelf's own Choose button by the shelf object's name, since each shelf has one.
	/// </summary>
	public static string Choose(string shopper) => "tap " + ShelfOf(shopper).name + "/Choose";
}

public class ChooseTests
{
	[Fact]
	public void ChooseScreenPlacesTheNextCycleAtUnlockedShelvesWithPanelIdleAndMoves()
	{
		Play.Run("--seed 2");
		// Cycle 0 with its only shopper Completed is finished, so opening the screen must start
		// the next cycle of four.
		ChooseRun.Save(0, false, (Shurup, S.Completed));
		var o = PlayOn.Run("wait 2.5", "tap Play", "wait 3", "look");
		var names = new[] { "Pirozhok", "Pryanik", "Vafelka", "Kompot" };
		Assert.Equal(names, ChooseRun.Saved.CycleCharactersConfig.Select(c => c.Character.ToString()));
		var shelves = names.Select(n => ChooseRun.ShelfOf(n).GetComponent<ChooseCharacterShelf>()).Distinct();
		// Distinct() merges shopper lookups that share a shelf, and all four shelves found must be
		// unlocked.
		Assert.Equal(4, shelves.Count(s => s.Unlocked));
		// The panel shows the current shopper enlarged at Item1, the Ads shopper with an ad icon
		// and the InApp Kompot with a paid icon.
		Assert.Matches("Item1 .* scale 1.2", o);
		Assert.Contains("Item1/BgCurrent", o);
		Assert.Contains("Item2/IconAds", o);
		Assert.Matches("Item4/Icon .* panel_Kompot", o);
		Assert.Contains("Item4/IconPaid", o);
		// Tapping Item4 brings Kompot near the screen centre (x within ±1) with the wallet sound,
		// and idle begins only after a further wait, followed by walking.
		o = PlayOn.Run("tap Item4", "wait 1");
		Assert.Contains("sound s_showWallet1", o);
		Assert.InRange(Host.Find("Pivot/Kompot").transform.position.x, -1f, 1f);
		Assert.DoesNotContain("start idle", o);
		Assert.Contains("start idle", PlayOn.Run("wait 5"));
		Assert.Contains("plays walk", PlayOn.Run("wait 5"));
	}

	[Fact]
	public void FreeShopperOpensTheShopAdsOneTheAdOfferInAppOneThePurchase()
	{
		ChooseRun.Cycle1();
		// Pryanik is an Ads shopper in Cycle1, so choosing him opens the ad offer rather than the
		// shop.
		Assert.Contains("WatchAdsForCharacter(Clone)/Watch", PlayOn.Run(ChooseRun.Choose("Pryanik"), "wait 0.5", "look"));
		var o = PlayOn.Run("tap Close", "wait 0.5", ChooseRun.Choose("Kompot"), "wait 0.5", "look");
		Assert.Contains("BuyCharacters(Clone)/Kompot", o);
		Assert.DoesNotContain("BuyCharacters(Clone)/Korzik", o);
		Assert.DoesNotContain("scene Shop", o);
		// Restarts from a fresh Cycle1 so the closed offers leave no state behind.
		ChooseRun.Cycle1();
		// The shelf category is read before the tap so it can be compared with the one the shop is
		// told to start at.
		var shelf = ChooseRun.ShelfOf("Pirozhok").GetComponent<ChooseCharacterShelf>().Category;
		Assert.Contains("scene Shop", PlayOn.Run(ChooseRun.Choose("Pirozhok"), "wait 2"));
		Assert.Equal(Pirozhok, GameSettings.Character);
		Assert.Equal(shelf, GameSettings.StartShelfCategory);
	}

	[Fact]
	public void RewardedAdPlaysTheShopperClosingSendsItSadToAnotherShelf()
	{
		ChooseRun.Cycle1();
		var o = PlayOn.Run(ChooseRun.Choose("Vafelka"), "wait 0.5", "tap Watch", "wait 2");
		// Watching the ad logs a rewarded ad with placement Common.UnlockCharacter and then goes
		// straight to the shop with Vafelka.
		Assert.Contains("ad shown Rewarded Common.UnlockCharacter", o);
		Assert.Contains("scene Shop", o);
		Assert.Equal(Vafelka, GameSettings.Character);
		ChooseRun.Cycle1();
		// The shelf object is kept so the check after the 6 s wait can see that the sad shopper
		// moved to another one.
		var before = ChooseRun.ShelfOf("Vafelka");
		o = PlayOn.Run(ChooseRun.Choose("Vafelka"), "wait 0.5", "tap Close", "wait 6");
		Assert.Contains("animation Vafelka plays sad", o);
		Assert.NotEqual(before, ChooseRun.ShelfOf("Vafelka"));
		Assert.DoesNotContain("scene Shop", o);
	}

	// After the walk-out a one-shopper cycle unlocks a product, one of several a shelf, with no shelf left Win.
	[Theory]
	[InlineData(0, "Shurup", "UnlockNewProduct")]
	[InlineData(1, "Pirozhok Pryanik", "UnlockNewShelf")]
	[InlineData(3, "Shurup Ponchik", "Win")]
	public void ReturnedShopperWalksOutThenAProductAShelfOrWinUnlocks(int cycle, string shoppers, string popup)
	{
		Play.Run("--seed 1");
		// Only the Win case has both cycle shelves unlocked, leaving no shelf to give for an owed
		// shelf unlock.
		if (cycle == 3) ChooseRun.ShelvesDone();
		// The first named shopper is JustCompleted with a fully bought basket and the rest
		// Completed, e.g. cycle 1 saves Pirozhok JustCompleted and Pryanik Completed, both owing
		// an unlock.
		ChooseRun.Save(cycle, true, shoppers.Split(' ').Select((n, i) => (System.Enum.Parse<CharacterID>(n), i == 0 ? S.JustCompleted : S.Completed)).ToArray());
		GameSettings.CompleteGameplayCycles = cycle;
		var o = PlayOn.Run("wait 2.5", "tap Play", "wait 4", "look");
		// 4 s after Play the shopper is still walking out: no popup yet, but the save already has
		// him Completed.
		Assert.DoesNotContain("PopupCamera", o);
		Assert.Equal(S.Completed, ChooseRun.Saved.CycleCharactersConfig[0].State);
		o = PlayOn.Run("wait 6", "look");
		Assert.Contains("sound s_doorOpen1", o);
		Assert.Contains("PopupCamera(Clone)/" + popup + "(Clone)", o);
		// The popup comes after the door sound, and the count rises by exactly one.
		Assert.Equal(cycle + 1, GameSettings.CompleteGameplayCycles);
	}

	// A finished cycle (nothing owed, or a shelf owed with none left) starts the next one; the
	// count rises only while it still equals the finished cycle's number.
	[Theory]
	[InlineData(1, false, 1, 2, "Bublik")]
	[InlineData(1, false, 2, 2, "Bublik")]
	[InlineData(3, true, 3, 4, null)]
	[InlineData(3, true, 4, 4, null)]
	public void FinishedCycleStartsTheNextRaisingTheCountOnce(int cycle, bool owes, int count, int after, string next)
	{
		Play.Run("--seed 1");
		ChooseRun.ShelvesDone();
		ChooseRun.Save(cycle, owes, (Pirozhok, S.Completed), (Pryanik, S.PaidMoveOutFromStore));
		// Rows trace the rule: for (1, false, 1) the count 1 equals cycle 1 and becomes 2, while
		// for (1, false, 2) it stays 2.
		GameSettings.CompleteGameplayCycles = count;
		var o = PlayOn.Run("wait 2.5", "tap Play", "wait 3", "look");
		Assert.Equal(after, GameSettings.CompleteGameplayCycles);
		Assert.DoesNotContain("PopupCamera", o);
		var saved = ChooseRun.Saved.CycleCharactersConfig;
		Assert.All(saved, c => Assert.Equal(S.NotCompleted, c.State));
		// With the shelves done, an owed cycle 3 leads to five shoppers, so a null row compares
		// the count "5"; the others compare the joined names, e.g. "Bublik".
		Assert.Equal(next ?? "5", next == null ? saved.Count.ToString() : string.Join(" ", saved.Select(c => c.Character)));
	}

	// A fully bought basket walks its shopper out once (then Completed); a part-bought one waits with its basket.
	[Theory]
	[InlineData(S.NotCompleted, true, true)]
	[InlineData(S.Completed, true, false)]
	[InlineData(S.NotCompleted, false, false)]
	public void FullyBoughtBasketWalksTheShopperOutOnce(S state, bool allBought, bool walksOut)
	{
		Play.Run("--seed 1");
		// Bread is always Bought and the second product is Bought or Inactive, giving a full or a
		// part-bought basket.
		var b = ChooseRun.Basket(ProductStatus.Bought, allBought ? ProductStatus.Bought : ProductStatus.Inactive);
		ChooseRun.Save(1, false, new CycleCharacterConfig(Pirozhok) { State = state, BoughtProducts = b }, new CycleCharacterConfig(Pryanik));
		// The 12 s wait covers a walk-out and its unlock popup, so their absence shows the shopper
		// stayed.
		var o = PlayOn.Run("wait 2.5", "tap Play", "wait 12", "look");
		Assert.Equal(walksOut, o.Contains("sound s_doorOpen1"));
		Assert.Equal(walksOut, o.Contains("UnlockNewProduct(Clone)"));
		// A part-bought Pirozhok keeps his Bread product in the basket while he waits.
		Assert.Equal(!allBought, o.Contains("Pivot/Pirozhok/Basket/AllProducts/Bread_Loaf"));
		Assert.Equal(allBought ? S.Completed : S.NotCompleted, ChooseRun.Saved.CycleCharactersConfig[0].State);
	}
}
