using System;
using System.Linq;
using Shopping.Categories;
using Shopping.Character;
using Shopping.Shelves;
using Store;
using TMPro;
using UnityEngine;
using static Build;

// The prefabs the game loads, registered by resource path.
public static class Prefabs
{
    /// <summary>
    /// The same constant is passed to Resources.Load in Host.Start, so the registration path and
    /// the load path always match.
    /// </summary>
    public const string ConnectionScreen = "GUI/ConnectionToStoreScreen";
    public const string PopupCamera = "GUI/PopupCamera";
    public const string BackButton = "GUI/BackButton";

    /// <summary>
    /// Localization keys that LocalizationLabelLoadScreen gets as "_keys".
    /// </summary>
    public static readonly string[] Tips = { "LoadScreen.Tip1", "LoadScreen.Tip2", "LoadScreen.Tip3", "LoadScreen.Tip4" };

    // The categories (without None) and the names of their three product ids.
    public static readonly CategoryIDs[] Categories = ((CategoryIDs[])Enum.GetValues(typeof(CategoryIDs))).Where(c => c != CategoryIDs.None).ToArray();
    /// <summary>
    /// The type name is built as "Shopping.Categories.&lt;Category&gt;ProductsIDs". If no such enum
    /// exists, GameType returns null and Enum.GetNames throws.
    /// </summary>
    public static string[] ProductIds(CategoryIDs category) => Enum.GetNames(GameType("Shopping.Categories." + category + "ProductsIDs"));
    /// <summary>
    /// Needs the full namespace-qualified name, and looks only in the assembly holding
    /// LevelChanger. It returns null when no such type exists.
    /// </summary>
    public static Type GameType(string name) => typeof(LevelChanger).Assembly.GetType(name);

    // A product component of the class "<prefix><Category><suffix>" with its _productID set.
    public static Component Product(GameObject go, string prefix, CategoryIDs category, string suffix, int id)
    {
        var type = GameType(prefix + category + suffix);
        // The id is the index into the ProductIds names, not an enum value. Shelf, basket and
        // choose-screen products all pass that same index.
        return Set(go.AddComponent(type), "_productID", id);
    }

    public static void Register()
    {
        // The screen and the tip start inactive; LoadscreenManager gets references to both.
        Resources.RegisterPrefab("GUI/LoadscreenCameraPrefab", () =>
        {
            var root = new GameObject("LoadscreenCamera");
            var screen = Go("LoadScreen", root);
            Sprite("Background", screen, 0, 0, "loadscreen_bg");
            var character = Sprite("Character", screen, 0, -1, "load_Kompot");
            // The character starts on "load_Kompot", which is also the first entry in the names
            // list.
            screen.Add<LoadScreen>("_charSprite", character, "_charSpritesNames", new[] { "load_Kompot", "load_Korzik", "load_Karamelka", "load_Shurup" });
            var tip = Go("Tip", root, 0, -4);
            tip.AddComponent<TextMeshPro>();
            tip.Add<LocalizationLabelLoadScreen>("_keys", Tips);
            screen.SetActive(false);
            tip.SetActive(false);
            root.Add<LoadscreenManager>("_loadScreen", screen, "_label", tip);
            return root;
        });
        Resources.RegisterPrefab(ConnectionScreen, () =>
        {
            var root = new GameObject("ConnectionToStore");
            var screen = Sprite("Screen", root, 0, 0, "connection_bg");
            Label("Label", screen, 0, 0, "Common.ConnectionToStore");
            screen.SetActive(false);
            root.Add<InAppController>("_screen", screen);
            return root;
        });
        Resources.RegisterPrefab(PopupCamera, () => Root<PopupManager>("PopupCamera"));
        Resources.RegisterPrefab(BackButton, () => Root<BackButtonController>("BackButton"));

        Resources.RegisterPrefab("Characters/Shopper", () =>
        {
            var root = new GameObject("Shopper");
            root.AddComponent<tk2dSprite>();
            var animation = root.Add<BaseCharacterController>("_animator", root.AddComponent<tk2dSpriteAnimator>());
            var basket = Sprite("Basket", root, 0.8f, -0.5f, "basket");
            var bubble = Button("Bubble", root, 0, 2.5f, "bubble", 1.5f, 1.5f);
            bubble.Add<GameplayCharacterBubbleButton>().enabled = false;
            // "_bodySprite" is the root's own tk2dSprite. "_bubble" and "_bubbleButton" are the
            // same object, and the bubble icon starts with an empty sprite name.
            root.Add<GameplayCharacterController>("_animationController", animation, "_bodySprite", root, "_allProducts", Go("AllProducts", basket),
                "_bubble", bubble, "_bubbleProductIcon", Sprite("Icon", bubble, 0, 0, ""), "_bubbleButton", bubble,
                "_adsSign", Inactive(Sprite("AdsSign", root, 0, 1.5f, "sign_ads")), "_paidSign", Inactive(Sprite("PaidSign", root, 0, 1.5f, "sign_paid")), "_walkSpeed", 6f);
            return root;
        });
        foreach (var category in Categories)
        {
            var c = category;
            // Product names are read once, at registration. A category without a matching ids enum
            // fails here rather than when the prefab is loaded.
            var ids = ProductIds(c);
            Resources.RegisterPrefab("Shop/Shelf_" + c, () =>
            {
                var root = Active(Sprite("Shelf_" + c, null, 0, 0, "shop_shelf_" + c));
                for (int i = 0; i < ids.Length; i++)
                {
                    // Products sit 2 units apart starting at x = 1: with three ids, at 1, 3 and 5.
                    // The button name and the sprite name are both "<Category>_<id>".
                    var product = Button(c + "_" + ids[i], root, 1 + 2 * i, 1, c + "_" + ids[i]);
                    Product(product, "ChooseCharacter.Products.", c, "Product", i);
                    product.Add<ShelfProductButton>();
                }
                root.Add<BaseShelf>("_category", c, "_changeProductPoint", Go("ChangePoint", root, 3, 0), "_wight", 6f);
                return root;
            });
            // One basket prefab per product, registered as "Shop/Basket/<Category>_<id>".
            for (int i = 0; i < ids.Length; i++)
            {
                var name = c + "_" + ids[i];
                // A for loop shares one variable across iterations. Without these copies, every
                // lambda would see i == ids.Length by the time the prefab is loaded.
                var id = i;
                Resources.RegisterPrefab("Shop/Basket/" + name, () =>
                {
                    var root = new GameObject(name);
                    root.AddComponent<tk2dSprite>().SetSprite(name);
                    Product(root, "Shopping.Products.", c, "BasketProduct", id);
                    return root;
                });
            }
        }
        foreach (var toy in new[] { "Ball", "Star", "Bell" })
        {
            var t = toy;
            Resources.RegisterPrefab("Tree/" + t, () =>
            {
                // The sprite name is lower case: "Ball" uses "toy_ball".
                var root = Active(Button(t, null, 0, 0, "toy_" + t.ToLowerInvariant()));
                root.Add<tk2dUIDragItem>("uiItem", root);
                root.Add<CustomTreeToy>("uiItem", root);
                return root;
            });
        }
        Resources.RegisterPrefab("Tree/Garland", () =>
        {
            var root = new GameObject("Garland");
            var off = Button("Default", root, 0, 0, "garland", 3, 1);
            // The on-tree version starts inactive and fully transparent (alpha 0). Dragging goes
            // through the Default button.
            var on = Inactive(Button("OnTree", root, 0, 0, "garland_on_tree", 3, 1));
            on.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            var drag = root.Add<tk2dUIDragItem>("uiItem", off);
            root.Add<CustomTreeGarland>("uiItem", off, "defaltSprite", off, "onTreeSprite", on, "defaltItem", off, "onTreeItem", on, "dragComponent", drag);
            return root;
        });
        Popup(PopupId.ChooseLanguage, p =>
        {
            var en = Button("English", p, -2, 0, "flag_en");
            en.Add<LanguageButton>("_languageCode", "en");
            var ru = Button("Russian", p, 2, 0, "flag_ru");
            ru.Add<LanguageButton>("_languageCode", "ru");
            return p.Add<PopupChooseLanguage>("buttonLanguage", ru);
        });
        // Buy returns the popup root, so the window component lands on the root, as Popup
        // requires.
        Popup(PopupId.BuyFullVersion, p => Buy(p, InAppProduct.FullVersion).Add<PopupBuyFullVersion>());
        Popup(PopupId.BuyShelves, p => Buy(p, InAppProduct.Shelves).Add<PopupBuyShelves>());
        // All three character sprites share the position (-3, 0).
        Popup(PopupId.BuyCharacters, p => Buy(p, InAppProduct.Characters).Add<PopupBuyCharacters>(
            "_charKorzik", Sprite("Korzik", p, -3, 0, "Korzik"), "_charKaramelka", Sprite("Karamelka", p, -3, 0, "Karamelka"), "_charKompot", Sprite("Kompot", p, -3, 0, "Kompot")));
        Popup(PopupId.WatchAdsForCharacter, p =>
        {
            var watch = Button("Watch", p, -2, -2, "btn_watch_ad");
            watch.Add<ShowRewardVideoButton>("_tag", "Common.UnlockCharacter", "_adsAvailableObj", Sprite("AdReady", watch, 0, 0, "icon_ad"), "_adsNotAvailableObj", Sprite("AdWaiting", watch, 0, 0, "icon_ad_wait"));
            // This popup carries both the ad button and a Characters buy button.
            return Buy(p, InAppProduct.Characters).Add<PopupWatchAds>();
        });
        Popup(PopupId.UnlockNewProduct, p => p.Add<PopupUnlockNewProduct>("_productIcon", Sprite("Product", p, 0, 0, "")));
        Popup(PopupId.UnlockNewShelf, p => p.Add<PopupUnlockNewShelf>("_shelfIcon", Sprite("Shelf", p, 0, 0, "")));
        Popup(PopupId.Win, p =>
        {
            var miu = Sprite("Miu", p, 0, 0, "win_miu");
            return p.Add<PopupWin>("miuAnimation", miu.AddComponent<tk2dSpriteAnimator>(), "faces", new[] { Sprite("Face1", miu, -1, 1, "face_1"), Sprite("Face2", miu, 1, 1, "face_2") });
        });
        Popup(PopupId.Vote, p =>
        {
            Button("Rate", p, 0, -2, "btn_rate").Add<RateButton>();
            return p.Add<PopupPushRequest>("VoiceLine", "v_d_rateUs1");
        });
        Popup(PopupId.Push, p =>
        {
            Button("Yes", p, 0, -2, "btn_yes").Add<PopupPushRequestYesButton>();
            return p.Add<PopupPushRequest>();
        });
    }

    // A prefab root holding one component.
    private static GameObject Root<T>(string name) where T : Component
    {
        var root = new GameObject(name);
        root.AddComponent<T>();
        return root;
    }

    // Popups/<id>: background, title (key Popup.<id>.Title), a Close item, and what fill adds; fill returns the window.
    private static void Popup(PopupId id, Func<GameObject, PopupScreenWindow> fill)
    {
        Resources.RegisterPrefab("Popups/" + id, () =>
        {
            var root = new GameObject(id.ToString());
            Sprite("Background", root, 0, 0, "popup_bg");
            Label("Title", root, 0, 3, "Popup." + id + ".Title");
            var close = Button("Close", root, 5, 3, "btn_close");
            Set(fill(root), "_closeButton", close);
            return root;
        });
    }

    // A Buy button for the product, with its label; returns the popup root.
    private static GameObject Buy(GameObject popup, InAppProduct product)
    {
        // The Buy button sits at (2, -2), with a child label keyed "Common.Buy".
        var buy = Button("Buy", popup, 2, -2, "btn_buy");
        buy.Add<InAppBuyButton>("_product", product);
        Label("Label", buy, 0, 0, "Common.Buy");
        return popup;
    }
}
