/*
 * Enters the shop as a user would and buys through it, reading the wanted product from the bubble
 * icon. ShopRun waits in 0.25 s steps until the wanted shelf is near the camera before tapping.
 * The tests cover a wrong tap, buying, missing a shelf, checking out, leaving and resuming the
 * list. Two tests set list statuses by hand and call the controller and the shelves spawner
 * directly to trace their next-shelf rule.
 */
using System;
using System.Linq;
using ChooseCharacter.Products;
using Shopping;
using Shopping.Categories;
using UnityEngine;
using Xunit;
using Zenject;
using static Shopping.Products.ProductStatus;

// The shop reached the user's way (a new game: Shurup at his shelf); taps read from the scene.
public static class ShopRun
{
	public static string Enter()
	{
		Play.Run("--seed 1");
		// With a new game the only Choose button belongs to Shurup's shelf.
		return PlayOn.Run("wait 2.5", "tap Play", "wait 3", "tap Choose", "wait 1.5", "look");
	}

	public static ShoppingGameplayController Controller => Host.Find("Gameplay").GetComponent<ShoppingGameplayController>();

	/// <summary>
	/// The bubble icon's sprite name equals the wanted product's IconName, which is also its scene
	/// object's name.
	/// </summary>
	public static string Wanted => Host.Find("Bubble/Icon").GetComponent<tk2dBaseSprite>().CurrentSprite.name;

	public static string WaitUntil(Func<bool> done)
	{
		var o = "";
		// At most 200 steps of 0.25 s, 50 s of game time; it returns the output whether or not the
		// condition came true.
		for (int i = 0; i < 200 && !done(); i++) o += PlayOn.Run("wait 0.25");
		return o;
	}

	// Waits for the wanted product's shelf to come on screen and taps the product.
	public static string BuyNext()
	{
		var w = Wanted;
		// The product counts as reachable once it exists within 9 units of the camera along x.
		return WaitUntil(() => Host.Find(w) != null && Math.Abs(Host.Find(w).transform.position.x - Host.Find("Camera").transform.position.x) < 9)
			+ PlayOn.Run("tap " + w, "wait 0.6");
	}
}

public class ShopTests
{
	[Fact]
	public void ShopStartsAtTheChosenShelfBuysOnlyTheWantedProductMissedShelfMovesOn()
	{
		ShopRun.Enter();
		var list = ShopRun.Controller.ShoppingList;
		var products = ProjectContext.Container.Resolve<ProductsConfigHolder>();
		// The list covers 11 distinct unlocked categories.
		Assert.Equal(11, list.Where(p => products.IsUnlocked(p.Category, p.ProductID)).Select(p => p.Category).Distinct().Count());
		var shelves = EngineHost.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Shopping.Shelves.BaseShelf>()).Where(s => s != null);
		// The leftmost active shelf is the start category the choose screen picked.
		Assert.Equal(GameSettings.StartShelfCategory, shelves.OrderBy(s => s.transform.position.x).First().Category);
		Assert.Equal(list[0].IconName, ShopRun.Wanted);
		var x = Host.Find("Camera").transform.position.x;
		var wrong = EngineHost.SceneObjects.First(g => g.activeInHierarchy && g.GetComponent<BaseProduct>() != null && g.name != list[0].IconName).name;
		var o = PlayOn.Run("tap " + wrong, "tap Bubble");
		Assert.Contains("Product fail to add", o);
		// Splitting on the sound gives 3 parts, i.e. two bad sounds: one for the wrong product and
		// one for tapping the bubble.
		Assert.Equal(3, o.Split("sound s_badInteract1").Length);
		o = ShopRun.BuyNext() + PlayOn.Run("look");
		Assert.Contains("List/Slot1/Bought", o);
		Assert.Contains("AllProducts/" + list[0].IconName + "(Clone)", o);
		Assert.True(Host.Find("Camera").transform.position.x > x);
		Assert.Equal(list[1].IconName, ShopRun.Wanted);
		// Without a buy, the bubble leaves list[1] once its shelf passes and then wants list[2].
		ShopRun.WaitUntil(() => ShopRun.Wanted != list[1].IconName);
		Assert.Equal(list[2].IconName, ShopRun.Wanted);
	}

	[Fact]
	public void LastBuyGoesToTheCashDeskWalletPaysShopperWalksOut()
	{
		ShopRun.Enter();
		var o = "";
		while (Host.Find("Camera/Home").transform.localScale.x > 0) o += ShopRun.BuyNext();
		Assert.Contains("sound s_collectedLastItem1", o);
		o = PlayOn.Run("wait 12", "look");
		Assert.Contains("start cash desk", o);
		Assert.Contains("sound s_conveer1", o);
		// A basket product line sits at two-space indent at the start of a line.
		Assert.Matches(@"(?m)^  AllProducts/\w+\(Clone\)", o);
		Assert.Matches("CashDesk/Wallet .* tap", o);
		o = PlayOn.Run("tap Wallet", "wait 22", "look");
		// Paying at the wallet completes one shopping cycle, and the choose screen then shows the
		// shopper leaving with his item done.
		Assert.Equal(1, GameSettings.CompleteShoppingCycles);
		o = o.Substring(o.IndexOf("scene ChooseCharacter"));
		Assert.Contains("sound s_doorOpen1", o);
		Assert.Contains("Panel/Item1/BgDone", o);
	}

	// The resumed list keeps the bought products and wants the first unbought one in list order.
	[Fact]
	public void LeavingShowsAnAdBrokenSoundOnceAndNextVisitResumesTheList()
	{
		ShopRun.Enter();
		var list = ShopRun.Controller.ShoppingList.Select(p => p.IconName).ToList();
		// Buys list[0], lets list[1] pass unbought, then buys list[2].
		ShopRun.BuyNext();
		ShopRun.WaitUntil(() => ShopRun.Wanted != list[1]);
		ShopRun.BuyNext();
		var o = PlayOn.Run("tap Home", "wait 3", "look");
		Assert.Contains("ad shown Interstitial", o);
		// The break sound plays once when leaving, and the basket keeps list[2].
		Assert.Single(o.Split("sound s_breakShopping1").Skip(1));
		Assert.Contains("Pivot/Shurup/Basket/AllProducts/" + list[2] + "(Clone)", o);
		o = PlayOn.Run("tap Back", "wait 3", "tap Play", "wait 3", "tap Choose", "wait 1", "look");
		Assert.DoesNotContain("s_breakShopping1", o);
		// Slot3 is still bought and Slot2 is not, so the bubble wants list[1], the first unbought
		// one in list order.
		Assert.Contains("List/Slot3/Bought", o);
		Assert.DoesNotContain("List/Slot2/Bought", o);
		Assert.Contains("AllProducts/" + list[0] + "(Clone)", o);
		Assert.Equal(list[1], ShopRun.Wanted);
	}

	// The next shelf is that of the next unbought product after the last spawned one, cyclically.
	[Theory]
	[InlineData("BABIB", CategoryIDs.None, CategoryIDs.Milk)]
	[InlineData("BABIB", CategoryIDs.Milk, CategoryIDs.Fish)]
	[InlineData("BABIB", CategoryIDs.Toy, CategoryIDs.Milk)]
	[InlineData("BBBAB", CategoryIDs.Fish, CategoryIDs.Fish)]
	public void NextShelfFollowsTheListCyclicallySkippingBought(string st, CategoryIDs last, CategoryIDs next)
	{
		var cats = new[] { CategoryIDs.Bread, CategoryIDs.Milk, CategoryIDs.Tea, CategoryIDs.Fish, CategoryIDs.Toy };
		// Traced: with "BABIB" and no last shelf, Milk is first unbought; after Milk, Tea is
		// bought so Fish, inactive, comes; after Toy it wraps to Milk. With "BBBAB" the search
		// wraps round to Fish itself.
		var list = cats.Select((c, i) => new Shopping.ShoppingList.ShoppingListProduct { Category = c, Status = st[i] == 'A' ? Active : st[i] == 'B' ? Bought : Inactive }).ToList();
		var gc = Build.Set(Build.Go("G").AddComponent<ShoppingGameplayController>(), "_shoppingList", list);
		var sp = Build.Set(Build.Go("S").AddComponent<ShelvesSpawner>(), "_gameplayController", gc, "_lastSpawnedCategory", last);
		Assert.Equal(next, sp.NewSpawnedCategory);
	}

	[Fact]
	public void BubbleMovesCyclicallyToTheNextUnboughtOnLeaveOrBuy()
	{
		ShopRun.Enter();
		var gc = ShopRun.Controller;
		var l = gc.ShoppingList;
		void Set(string s) { for (int i = 0; i < l.Count; i++) l[i].Status = s[i] == 'A' ? Active : s[i] == 'B' ? Bought : Inactive; }
		// Slot 3 is active and slot 4 bought; leaving slot 5's shelf is not the active one, so
		// slot 3 stays active.
		Set("IIIABIIIIII");
		gc.ShelfLeaveScreen(l[5].Category);
		Assert.Equal(Active, l[3].Status);
		// Leaving slot 3's shelf makes it inactive and moves the bubble past bought slot 4 to slot
		// 5.
		gc.ShelfLeaveScreen(l[3].Category);
		Assert.Equal(Inactive, l[3].Status);
		Assert.Equal(l[5].IconName, ShopRun.Wanted);
		// With only slot 5 unbought, leaving its shelf keeps it active, as there is nowhere else
		// to go.
		Set("BBBBBABBBBB");
		gc.ShelfLeaveScreen(l[5].Category);
		Assert.Equal(Active, l[5].Status);
		Set("BIIIIIIIIIA");
		// Buying slot 10 wraps the bubble past bought slot 0 to slot 1.
		var p = Build.Set(Build.Go("P").AddComponent<BaseProduct>(), "_category", l[10].Category, "_productIDValue", l[10].ProductID);
		Assert.True(gc.TryToAddProductToBasket(p));
		Assert.Equal(Bought, l[10].Status);
		Assert.Equal(l[1].IconName, ShopRun.Wanted);
	}
}
