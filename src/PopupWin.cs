/*
 * A win popup that plays a timed face and animation routine on Start, and loads the
 * ChooseCharacter level when hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class PopupWin : PopupScreenWindow {
    [Inject] private readonly LevelChanger _levelChanger;

    [SerializeField] private tk2dSpriteAnimator miuAnimation;
    [SerializeField] private List<tk2dSprite> faces = new List<tk2dSprite>();

    /// <summary>
    /// Starts loading ChooseCharacter instead of running the base hide, and the callback is not
    /// invoked here.
    /// </summary>
    protected override void OnHide(Action callback) {
        _levelChanger.StartLoadLevel(LevelId.ChooseCharacter);
    }

    private void Start() {
        StartCoroutine(ShowMiuMiu());
    }

    /// <summary>
    /// Timeline: at 0.75 s the faces go to alpha 0, the sound plays at 0.95 s, the animation starts
    /// at 1.15 s, and at 3.75 s the animation resets and the faces return to alpha 1.
    /// </summary>
    private IEnumerator ShowMiuMiu() {
        yield return new WaitForSeconds(.75f);
        faces.ForEach(a => a.SetAlpha(0, .2f));
        yield return new WaitForSeconds(.2f);
        SoundManager.PlaySound("s_interactWithCharacter1");
        yield return new WaitForSeconds(.2f);
        miuAnimation.Play("miumiumiu");
        yield return new WaitForSeconds(2.6f);
        miuAnimation.StopAndResetFrame();
        faces.ForEach(a => a.SetAlpha(1, .2f));
    }
}
