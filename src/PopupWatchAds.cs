/*
 * A popup that starts the Shop level for one character and shelf category. It does so after a
 * rewarded ad with the matching tag closes, or after a purchase leaves that character Free.
 * Zenject calls Init to supply the character, the category and the on-scene character controller.
 * OnEnable and OnDisable add and remove the handlers for the in-app controller and ad controller
 * events. Hiding the popup makes the on-scene character decline the buy.
 */
using System;
using System.Collections.Generic;
using Advertisment;
using Shopping.Categories;
using Shopping.Character;
using Store;
using UnityEngine;
using Zenject;

public class PopupWatchAds : PopupScreenWindow {
    [Inject] private readonly InAppController _inappController;
    [Inject] private readonly LevelChanger _levelChanger;
    [Inject] private readonly CharacterConfigHolder _characterConfig;

    private const string advertismentRewardedTag = "Common.UnlockCharacter";

    private GameplayCharacterController _characterOnScene;
    private CharacterID _character;
    private CategoryIDs _category;

    /// <summary>
    /// Links two ad events: set when a reward with the matching tag arrives, and read when the ad
    /// closes.
    /// </summary>
    private bool advertismentRewardRecieved;

    [SerializeField] private string showSound = "s_popupShow1";
    [SerializeField] private List<string> voiceLines = new List<string> {"v_d_buyFullVersion1", "v_d_popupAds1"};

    [Inject]
    private void Init(CharacterID character, CategoryIDs category, GameplayCharacterController characterOnScene) {
        _category = category;
        _character = character;
        _characterOnScene = characterOnScene;
    }

    private void PlayForCharacter() {
        SoundManager.PlaySound("s_rightInteract1");
        // The character and category are stored in GameSettings before the Shop level load starts.
        GameSettings.Character = _character;
        GameSettings.StartShelfCategory = _category;
        _levelChanger.StartLoadLevel(LevelId.Shop);
    }

    protected override void OnShow(Action callback) {
        SoundManager.PlaySound(showSound);
        // A new voice line is picked at random each time the popup shows.
        SoundManager.PlaySound(voiceLines.GetRandomItem());
        base.OnShow(callback);
    }

    protected override void OnHide(Action callback) {
        // The caller's callback and DeclineBuy are wrapped into the callback passed to
        // base.OnHide, so they run whenever the base invokes it, with the caller's callback first.
        base.OnHide(() => {
            callback?.Invoke();
            _characterOnScene.DeclineBuy();
        });
    }
   
    #region AdvertismentReward
    private void OnAdvertismentRewardRecieved(int amount, string tag) {
        // Lowercases both sides, so a tag such as "common.unlockcharacter" also matches.
        if(tag.ToLower() == advertismentRewardedTag.ToLower())
            advertismentRewardRecieved = true;
    }

    private void OnAdvertismentClose(AdType adType) {
        if(advertismentRewardRecieved) {
            PlayForCharacter();
        }
    }
    #endregion

    #region InAppPurchase
    private void OnPurchaseSuccess(InAppProduct inappProduct) {
        // Every successful purchase triggers this check, but the level starts only if the config
        // now reports this popup's character as Free.
        if(_characterConfig.Status(_character) == CharacterStatus.Free)
            PlayForCharacter();
    }
    #endregion

    private void OnEnable() {
        _inappController.OnPurchaseSuccesses += OnPurchaseSuccess;
        // The ad controller is a static Instance that outlives the popup, so OnDisable removes
        // these handlers to stop a disabled popup from reacting.
        AdvertismentController.Instance.OnClosed += OnAdvertismentClose;
        AdvertismentController.Instance.OnRewardRecieved += OnAdvertismentRewardRecieved;
    }

    private void OnDisable() {
        _inappController.OnPurchaseSuccesses -= OnPurchaseSuccess;
        AdvertismentController.Instance.OnClosed -= OnAdvertismentClose;
        AdvertismentController.Instance.OnRewardRecieved -= OnAdvertismentRewardRecieved;
    }
}
