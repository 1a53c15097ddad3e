/*
 * Push-permission popup that plays its voice line on Start. Once hiding finishes, it runs the hide
 * callback and then the callback injected at creation.
 */
using System;
using UnityEngine;
using Zenject;

public class PopupPushRequest : PopupScreenWindow
{
    Action _closeCallback;

    [Header("Sounds")]
    [SerializeField]
    private string VoiceLine = "v_d_acceptNotification1";

    [Inject]
    void SetCloseCallback(Action callback)
    {
        _closeCallback = callback;
    }

    protected override void OnHide(Action callback)
    {
        base.OnHide(() =>
        {
            callback?.Invoke();
            _closeCallback?.Invoke();
        });
    }

    void Start()
    {
        SoundManager.PlaySound(VoiceLine);
    }
}
