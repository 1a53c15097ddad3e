/*
 * Shelf purchase popup that plays an effect, a show sound and a voice line together when shown,
 * and closes on any in-app purchase success while enabled.
 */
using Shopping;
using Shopping.Categories;
using Shopping.Character;
using System;
using UnityEngine;
using Zenject;

public class PopupBuyShelves : PopupScreenWindow
{
    [Inject]
    Store.InAppController _inappController;
    [Inject]
    PopupManager _popupManager;

    
    [SerializeField]
    private string showSound = "s_popupShow1";
    [SerializeField]
    private string voiceLine = "v_d_goodChoice1";
    [SerializeField]
    private string showSfx = "s_badInteract1";

    protected override void OnShow(Action callback)
    {
        SoundManager.PlaySound(showSfx);
        SoundManager.PlaySound(showSound);
        SoundManager.PlaySound(voiceLine);
        base.OnShow(callback);
    }

    /// <summary>
    /// The purchased product is not checked, so any success event closes this popup.
    /// </summary>
    void OnPurchaseSuccess(Store.InAppProduct inappProduct)
    {
        _popupManager.ClosePopup();
    }

    void OnEnable()
    {
        _inappController.OnPurchaseSuccesses += OnPurchaseSuccess;
    }

    void OnDisable()
    {
        _inappController.OnPurchaseSuccesses -= OnPurchaseSuccess;
    }
}
