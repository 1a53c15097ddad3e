/*
 * A button that plays an interaction sound when pressed, then has the injected LevelChanger load
 * the level set in the Inspector.
 */
using UnityEngine;
using Zenject;

public class ButtonPlaySound : AbstractButton {
    [Inject] private readonly LevelChanger levelChanger;

    [SerializeField] private LevelId _levelId;

    protected override void Action() {
        SoundManager.PlaySound("s_rightInteract1");
        ButtonAction();
    }

    protected override void ButtonAction() {
        LoadLevel();
    }

    /// <summary>
    /// Virtual, so subclasses can change how the load starts while Action keeps the sound-first
    /// order.
    /// </summary>
    protected virtual void LoadLevel() {
        levelChanger.StartLoadLevel(_levelId);
    }
}
