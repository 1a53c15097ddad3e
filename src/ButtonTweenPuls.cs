/*
 * Pulses the transform's scale toward 1.1 in an endless yoyo loop. It shrinks to 0.9 while the
 * tk2d UI item is held down, and on release it returns to 1 and then restarts the pulse.
 */
using Store;
using UnityEngine;
using Zenject;
using DG.Tweening;

public class ButtonTweenPuls : MonoBehaviour {
	[Inject] private readonly InAppDictionary _inappDictionary;

	[SerializeField]
	private tk2dUIItem uiItem;

	private void Awake() {
		uiItem.OnDown += TweenPress;
		uiItem.OnRelease += TweenRelease;
	}

	private void Start() {
		StartPuls();
	}

	private void StartPuls() {
		transform.DOScale(1.1f, .7f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}

	private void TweenPress() {
		// DOKill stops the running pulse loop first, so the two scale tweens don't fight over the
		// transform.
		transform.DOKill();
		transform.DOScale(.9f, .1f);
	}

	private void TweenRelease() {
		transform.DOKill();
		// The pulse restarts only after this return tween completes, so each pulse begins from
		// scale 1.
		transform.DOScale(1, .1f).OnComplete(() => { 
			StartPuls();
		});
	}
}
