using System.Linq;
using ChooseCharacter.Panel;
using ChooseCharacter.Shelf;
using Shopping;
using Shopping.CashDesk;
using Shopping.ShoppingList;
using Shopping.Wallet;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using static Build;

// The scene builders: each builds the objects whose scripts the scene runs, then runs its SceneContext.
public static class Scenes
{
    public static void Register()
    {
        // Scenes are registered under their LevelId names; Host.Start loads Logo.
        SceneManager.RegisterScene(LevelId.Logo.ToString(), Logo);
        SceneManager.RegisterScene(LevelId.MainMenu.ToString(), MainMenu);
        SceneManager.RegisterScene(LevelId.ChooseCharacter.ToString(), ChooseCharacter);
        SceneManager.RegisterScene(LevelId.Shop.ToString(), Shop);
        SceneManager.RegisterScene(LevelId.CustomTree.ToString(), CustomTree);
    }

    // A SceneContext with the popups and back-button installers (plus the scene's own).
    private static SceneContext Context()
    {
        var go = Go("SceneContext");
        var context = go.AddComponent<SceneContext>();
        // Every scene gets these two installers first. Callers add their own installers and
        // bindings before Run.
        context.Installers.Add(go.Add<PopupsInstaller>("popupCameraPrefab", Resources.Load<GameObject>(Prefabs.PopupCamera)));
        context.Installers.Add(go.Add<BackButtonInstaller>("_backButtonPrefab", Resources.Load<BackButtonController>(Prefabs.BackButton)));
        return context;
    }

    private static void Logo()
    {
        var root = Go("Logo");
        Sprite("Splash", root, 0, 0, "logo");
        root.Add<LogoLoadMainMenu>();
        Context().Run();
    }

    private static void MainMenu()
    {
        var root = Go("MainMenu");
        root.Add<PlatformController>("objects4x3", Sprite("Background4x3", root, 0, 0, "menu_bg_4x3"), "objectsOther", Sprite("BackgroundWide", root, 0, 0, "menu_bg_wide"));
        Label("Title", root, 0, 4, "Menu.Title");
        var play = Button("Play", root, 0, -1, "btn_play", 3, 2);
        play.Add<ButtonPlaySound>("_levelId", LevelId.ChooseCharacter);
        play.Add<ButtonTweenPuls>("uiItem", play);
        Label("Label", play, 0, 0, "Menu.Play");
        Button("Tree", root, -5, -3, "btn_tree").Add<LevelChangerButton>("_levelId", LevelId.CustomTree);
        var rate = Button("Rate", root, 4, -3, "btn_rate");
        rate.Add<RateButton>();
        rate.Add<ButtonPulse>();
        Button("Feedback", root, 5.5f, -3, "btn_feedback").Add<FeedbackButon>();
        Button("OtherApps", root, 7, -3, "btn_other_apps").Add<AnotherAppsButton>();
        var fullVersion = Button("FullVersion", root, 7, 3, "btn_full_version");
        fullVersion.Add<PopupButton>("_popupId", PopupId.BuyFullVersion);
        fullVersion.Add<FullVersionElement>();
        var anchor = Go("TopLeftAnchor", root, -8, 4);
        anchor.Add<IphoneXAnchorOffset>("anchor", anchor.AddComponent<tk2dCameraAnchor>(), "anchorOffset", new Vector2(40, 0));
        var closeApp = Button("CloseApp", anchor, 0, 0, "btn_close_app");
        closeApp.Add<CloseAppButton>();
        Button("Language", anchor, 1.5f, 0, "btn_language").Add<PopupButton>("_popupId", PopupId.ChooseLanguage);
        var name = Button("Name", root, 0, 2, "input_bg", 4, 1);
        var text = Go("Text", name);
        text.AddComponent<TextMeshPro>();
        name.Add<TextMeshProInput>("channelInputField", text, "emptyDisplayText", Label("Placeholder", name, 0, 0, "Menu.NamePlaceholder"));
        Go("Banner", root).Add<BannerController>();
        Go("Music", root).Add<BGMusicController>("_bgMusic", new[] { "m_menu1", "m_menu2", "m_menu3" });
        Go("Environment", root).Add<EnvSoundController>("bgSound", "s_envStreet1");
        var context = Context();
        context.AddBinding(closeApp.GetComponent<tk2dUIItem>(), "CloseAppButton");
        context.Run();
    }

    // The shop seen from the street: doors on the left, then one shelf per category, scrolled sideways; the shopper panel below.
    private static void ChooseCharacter()
    {
        var root = Go("ChooseCharacter");
        var scroll = Go("Scroll", root, -10, 0);
        // The scroll is at x = -10 and the background at local x = 10, so it is centred at 0 and
        // its width of 20 covers -10 to 10, the same span as the anchors.
        var background = Button("Background", scroll, 10, 0, null, 20, 10);
        var content = Go("Content", scroll);
        // 14 units for the doors and path plus 6 per shelf: with 4 categories the content is 38
        // long.
        var area = scroll.Add<tk2dUIScrollableArea>("backgroundUIItem", background, "contentContainer", content, "_contentLength", 14f + 6 * Prefabs.Categories.Length);
        var doorPivot = Go("Doors", content, 6, 0);
        var doors = new[] { Sprite("DoorLeft", doorPivot, -0.75f, 0, "door_left"), Sprite("DoorRight", doorPivot, -0.75f, 0, "door_right") };
        var path = Go("Path", content, 9, -1);
        var controllerGo = Go("Controller", root);
        // way1 ends at (-3, 1), which is exactly where way2 begins.
        var controller = controllerGo.Add<ChooseCharacterController>("_leftAnchor", Go("LeftAnchor", root, -10, 0), "_rightAnchor", Go("RightAnchor", root, 10, 0), "_doorPivot", doorPivot,
            "wpsParent", path, "startPoint", Go("Start", path, 2, 0), "way1", new[] { Go("Way1a", path, 0, 0), Go("Way1b", path, -1.5f, 0.5f), Go("Way1c", path, -3, 1) },
            "way2", new[] { Go("Way2a", path, -3, 1), Go("Way2b", path, -4, 2) }, "doors", doors);
        var context = Context();
        for (int i = 0; i < Prefabs.Categories.Length; i++)
            context.AddBinding(Shelf(content, Prefabs.Categories[i], 17 + 6 * i));
        var panel = Go("Panel", root, 0, -4.5f);
        // Five slots, Item1 to Item5, at x = -4, -2, 0, 2 and 4.
        var items = Enumerable.Range(0, 5).Select(i => PanelItem(panel, i)).ToArray();
        context.AddBinding(panel.Add<ChooseCharacterPanel>("_items", items));
        controllerGo.Add<GameplaySavesFixer>();
        context.AddBinding(Go("Idle", root).AddComponent<IdleController>());
        var tree = Button("TreeButton", root, 8.5f, 4, "btn_tree");
        tree.Add<ButtonPlaySound>("_levelId", LevelId.CustomTree);
        var back = Button("Back", root, -8.5f, 4, "btn_back");
        back.Add<ButtonPlaySound>("_levelId", LevelId.MainMenu);
        Go("Music", root).Add<BGMusicController>("_bgMusic", new[] { "m_shop1", "m_shop2" });
        context.AddBinding(area, "MainScroll");
        context.AddBinding(tree.GetComponent<BoxCollider>(), "TreeButtonCollider");
        context.AddBinding(back.GetComponent<tk2dUIItem>(), "BackButton");
        context.Run();
    }

    // A choose screen shelf: its products, the shopper's place and choose button, and the lock cover with its buy button.
    private static ChooseCharacterShelf Shelf(GameObject content, Shopping.Categories.CategoryIDs category, float x)
    {
        var shelf = Sprite(category.ToString(), content, x, 0, "shelf_" + category);
        var ids = Prefabs.ProductIds(category);
        // Product i sits at x = -2 + 2i: with three ids, at -2, 0 and 2. Its component id is that
        // same index.
        var products = ids.Select((id, i) => Prefabs.Product(Sprite(id, shelf, -2 + 2 * i, 2, category + "_" + id), "ChooseCharacter.Products.", category, "Product", i)).ToArray();
        var choose = Button("Choose", shelf, 0, -1, null, 2, 3);
        choose.Add<ChooseCharacterShelfChooseCharacterButton>();
        var cover = Sprite("Lock", shelf, 0, 0, "shelf_lock");
        var text = Label("Text", cover, 0, 1, "Shelf.Locked");
        var buy = Button("Unlock", cover, 0, -1, "btn_unlock_shelf");
        buy.Add<PopupButton>("_popupId", PopupId.BuyShelves);
        // The lock cover and its unlock button are hidden together with the lock text.
        return shelf.Add<ChooseCharacterShelf>("_lockedObj", cover, "_lockedButtonCollider", buy, "newProductPoint", Go("NewProductPoint", shelf, 0, 3),
            "SpritesToHide", new[] { cover, buy }, "TextsToHide", new[] { text }, "_category", category, "_productsOnShelf", products,
            "_chooseCharacterButton", choose, "_charSetupPivot", Go("Pivot", shelf, 0, -1.5f));
    }

    // A panel slot: icon (pulsed when idle), state backgrounds, price icons; hidden until the panel fills it.
    private static ChooseCharacterPanelItem PanelItem(GameObject panel, int i)
    {
        var item = Inactive(Button("Item" + (i + 1), panel, -4 + 2 * i, 0));
        var icon = Sprite("Icon", item, 0, 0, "");
        item.Add<ChooseCharacterPanelItemIdleAnimation>("_tweenerObj", icon);
        return item.Add<ChooseCharacterPanelItem>("_charIconSprite", icon, "_idleItem", item,
            "_bgInactive", Sprite("BgInactive", item, 0, 0, "panel_bg_inactive"), "_bgCurrent", Sprite("BgCurrent", item, 0, 0, "panel_bg_current"),
            "_bgDone", Sprite("BgDone", item, 0, 0, "panel_bg_done"), "_bgFail", Sprite("BgFail", item, 0, 0, "panel_bg_fail"),
            "_iconPaid", Sprite("IconPaid", item, 0.6f, 0.6f, "icon_paid"), "_iconAds", Sprite("IconAds", item, 0.6f, 0.6f, "icon_ads"));
    }

    // The ride through the shop: the camera (with the shopper and the list) moves right past spawned shelves to the cash desk.
    private static void Shop()
    {
        var camera = Go("Camera");
        var left = Go("MiddleLeft", camera, -10, 0);
        var right = Go("MiddleRight", camera, 10, 0);
        var pivot = Go("CharacterPivot", camera, -5, -1.5f);
        var home = Button("Home", camera, -9, 4.5f, "btn_home");
        home.Add<ShoppingHomeButton>("_levelId", LevelId.ChooseCharacter);
        var list = Go("List", camera, 0, 4.5f);
        // Eleven slots one unit apart, from x = -5 to 5. Each has its own "Bought" check, which
        // starts inactive.
        var icons = Enumerable.Range(0, 11).Select(i => Sprite("Slot" + (i + 1), list, -5 + i, 0, "")).ToArray();
        var panel = list.Add<GameplayShoppingListPanel>("_icons", icons, "_boughtMarks", icons.Select(icon => Inactive(Sprite("Bought", icon, 0, 0, "check"))).ToArray());
        var shelves = Go("Shelves");
        var spawner = shelves.Add<ShelvesSpawner>("startChunkGenerationPoint", Go("Start", shelves, -10, 0));
        var gameplay = Go("Gameplay");
        var desk = Inactive(Sprite("CashDesk", gameplay, 0, 0, "cash_desk"));
        var wallet = Inactive(Button("Wallet", desk, 10, 1, "wallet"));
        var cashDesk = desk.Add<CashDescController>("_cameraSetupPivot", Go("CameraPivot", desk, 16, 0), "_characterSetupPivot", Go("CharacterPivot", desk, 2, -1.5f),
            "_productsOnCashDeskStartPoint", Go("BeltStart", desk, 4, -0.5f), "_productsOnCashDeskEndPoint", Go("BeltEnd", desk, 8, -0.5f), "_characterCashDeskEndPoint", Go("Exit", desk, 20, -1.5f));
        var controller = gameplay.Add<ShoppingGameplayController>("_mainCamera", camera, "_moveSpeed", 3f, "_homeButton", home);
        Go("Music", gameplay).Add<BGMusicController>("_bgMusic", new[] { "m_shop1", "m_shop2" });
        var context = Context();
        // Added after the popup and back-button installers, on the same SceneContext object.
        context.Installers.Add(context.gameObject.Add<ShoppingInstaller>("_characterPivot", pivot));
        context.AddBinding(left.transform, "MiddleLeft");
        context.AddBinding(right.transform, "MiddleRight");
        context.AddBinding(spawner, "ShelvesSpawner");
        context.AddBinding(panel);
        context.AddBinding(cashDesk);
        context.AddBinding(wallet.Add<ShoppingWallet>());
        context.AddBinding(controller);
        // The home button is bound under the same "BackButton" id that the other scenes use for
        // their back buttons.
        context.AddBinding(home.GetComponent<tk2dUIItem>(), "BackButton");
        context.Run();
    }

    // The tree to decorate, in the size that fits the screen, with the toys of TreeToysList at home beside it.
    private static void CustomTree()
    {
        var root = Go("CustomTree");
        var save = Button("Save", root, 8, -4, "btn_save");
        Label("Label", save, 0, 0, "Tree.Save");
        // Each tree size makes its own copies of these toys, so the two sizes never share a toy.
        var toys = Resources.Load<TreeToysList>("Configs/TreeToysList").toys;
        // Both sizes start inactive; the tree scale is 0.8 for the small size and 1 for the big
        // one.
        root.Add<CustomTreeSelectSizeObject>("size1", TreeSize(root, "TreeSmall", 0.8f, toys), "size2", TreeSize(root, "TreeBig", 1f, toys),
            "button", save.Add<CustomTreeSaveButton>("_levelId", LevelId.ChooseCharacter));
        var back = Button("Back", root, -8.5f, 4, "btn_back");
        back.Add<ButtonPlaySound>("_levelId", LevelId.ChooseCharacter);
        Go("Music", root).Add<BGMusicController>("_bgMusic", new[] { "m_tree1", "m_tree2" });
        var context = Context();
        context.AddBinding(back.GetComponent<tk2dUIItem>(), "BackButton");
        context.Run();
    }

    private static GameObject TreeSize(GameObject root, string name, float scale, System.Collections.Generic.List<AbstractCustomTreeItem> toys)
    {
        var size = Inactive(Go(name, root));
        // The scale applies to the tree and its toys alike.
        size.transform.localScale = Vector3.one * scale;
        var tree = Sprite("Tree", size, 0, 0, "tree");
        tree.AddComponent<BoxCollider>().size = new Vector3(6, 8, 0);
        var home = Go("Toys", size, 7, 0);
        size.Add<CustomTreeController>("_tree", tree.AddComponent<CustomTree>(), "_toys", toys.Select((toy, i) =>
        {
            var copy = UnityEngine.Object.Instantiate(toy, home.transform);
            // Instantiate appends "(Clone)"; this restores the config name.
            copy.name = toy.name;
            // Toys are stacked 1.5 apart starting at y = 3: 3, 1.5, 0, -1.5 and so on.
            copy.transform.localPosition = new Vector3(0, 3 - 1.5f * i, 0);
            return copy;
        }).ToArray());
        return size;
    }
}
