/*
 * Purchase popup for one character, set up by injection with the character, a shelf category and
 * the character controller in the scene. While enabled it listens for in-app purchase success. On
 * success it stores the choice in GameSettings, starts loading the shop and closes. When the popup
 * finishes hiding without a purchase, the scene character is told the buy was declined.
 */
using Shopping;
using Shopping.Categories;
using Shopping.Character;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class PopupBuyCharacters : PopupScreenWindow
{
    [Inject]
    Store.InAppController _inappController;
    [Inject]
    LevelChanger _levelChanger;
    [Inject]
    PopupManager _popupManager;

    [SerializeField]
    Transform _charKorzik;
    [SerializeField]
    Transform _charKaramelka;
    [SerializeField]
    Transform _charKompot;

    CategoryIDs _category;
    CharacterID _character;

    GameplayCharacterController _characterOnScene;

    bool _purchaseSuccess;

    [SerializeField]
    private string showSound = "s_popupShow1";
    [SerializeField]
    private List<string> voiceLines = new List<string>() { "v_d_buyFullVersion1", "v_d_buyFullVersion2" };

    [Inject]
    void Init(CharacterID character, CategoryIDs category, GameplayCharacterController characterOnScene)
    {
        _category = category;
        _character = character;
        _characterOnScene = characterOnScene;

        // Shows the portrait matching the character; any other ID leaves all three portraits as
        // they were.
        if (character == CharacterID.Kompot)
        {
            _charKompot.gameObject.SetActive(true);
            _charKorzik.gameObject.SetActive(false);
            _charKaramelka.gameObject.SetActive(false);
        }

        if (character == CharacterID.Korzik)
        {
            _charKompot.gameObject.SetActive(false);
            _charKorzik.gameObject.SetActive(true);
            _charKaramelka.gameObject.SetActive(false);
        }

        if (character == CharacterID.Karamelka)
        {
            _charKompot.gameObject.SetActive(false);
            _charKorzik.gameObject.SetActive(false);
            _charKaramelka.gameObject.SetActive(true);
        }
    }

    protected override void OnShow(Action callback)
    {
        SoundManager.PlaySound(showSound);
        SoundManager.PlaySound(voiceLines.GetRandomItem());
        base.OnShow(callback);
    }

    /// <summary>
    /// The product argument is not read, so any purchase success while the popup is enabled counts.
    /// </summary>
    void OnPurchaseSuccess(Store.InAppProduct inappProduct)
    {
        // Set before closing, so the hide completion knows not to call DeclineBuy.
        _purchaseSuccess = true;

        PlayForCharacter();

        _popupManager.ClosePopup();
    }

    void PlayForCharacter()
    {
        SoundManager.PlaySound("s_rightInteract1");
        GameSettings.Character = _character;
        GameSettings.StartShelfCategory = _category;

        _levelChanger.StartLoadLevel(LevelId.Shop, fadeAnimation: true);
    }

    protected override void OnHide(Action callback)
    {
        // The wrapped callback runs only after the base hide finishes, and the caller's callback
        // runs before DeclineBuy.
        base.OnHide(() =>
        {
            callback?.Invoke();

            if (!_purchaseSuccess)
            {
                _characterOnScene.DeclineBuy();
            }
        });
    }

    /// <summary>
    /// Subscribing in OnEnable and removing the handler in OnDisable limits purchase handling to
    /// the time the popup is active.
    /// </summary>
    void OnEnable()
    {
        _inappController.OnPurchaseSuccesses += OnPurchaseSuccess;
    }

    void OnDisable()
    {
        _inappController.OnPurchaseSuccesses -= OnPurchaseSuccess;
    }
}
