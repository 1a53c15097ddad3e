/*
 * Full-version purchase popup that plays a show sound and one random voice line when shown. It
 * closes itself on any in-app purchase success received while it is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class PopupBuyFullVersion : PopupScreenWindow
{
    [Inject]
    Store.InAppController _inappController;
    [Inject]
    PopupManager _popupManager;

    [SerializeField]
    private string showSound = "s_popupShow1";
    [SerializeField]
    private List<string> voiceLines = new List<string>() { "v_d_buyFullVersion1", "v_d_buyFullVersion2" };

    protected override void OnShow(Action callback)
    {
        SoundManager.PlaySound(showSound);
        SoundManager.PlaySound(voiceLines.GetRandomItem());
        base.OnShow(callback);
    }

    void OnPurchaseSuccess(Store.InAppProduct inappProduct)
    {
        Debug.Log("close popup");
        _popupManager.ClosePopup();
    }

    /// <summary>
    /// Paired with OnDisable, so a disabled popup no longer reacts to purchase events.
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
