using System;
using ChooseCharacter.Shelf;
using UnityEngine;
using Zenject;

/// <summary>
/// Shows the shelf just unlocked. On close the view jumps to it and its lock fades away, then the
/// feedback, rate or win popup follows.
/// </summary>
public class PopupUnlockNewShelf : PopupScreenWindow
{
    [SerializeField]
    private tk2dBaseSprite _shelfIcon;
    [SerializeField]
    private string showSound = "s_popupShow1";
    [SerializeField]
    private string voiceLine = "v_d_wellDone2";

    private ChooseCharacterShelf _shelf;

    [Inject]
    private void Init(ChooseCharacterShelf shelf)
    {
        _shelf = shelf;
        _shelfIcon.SetSprite(shelf.Category.ToString());
    }

    protected override void OnShow(Action callback)
    {
        SoundManager.PlaySound(showSound);
        SoundManager.PlaySound(voiceLine);
        base.OnShow(callback);
    }

    protected override void OnHide(Action callback)
    {
        base.OnHide(() =>
        {
            callback?.Invoke();

            var controller = FindObjectOfType<ChooseCharacterController>();
            controller.MoveScrollToTarget(_shelf.transform, true);
            _shelf.UnlockShelf(() => controller.CheckFeedbackOrRate(true));
        });
    }
}
