/*
 * Repeats a pulse on a transform, pausing 1.25 seconds between pulses, until stopped.
 */
using UnityEngine;
using Zenject;
using DG.Tweening;

namespace ChooseCharacter.Panel
{
	public class ChooseCharacterPanelItemIdleAnimation : IdleItem
	{
		[SerializeField]
		private Transform _tweenerObj;

		private Tweener _idleTweener;

		public override void StartIdleThings()
		{
			// Four yoyo loops of 0.3 seconds grow the transform to 1.3 and shrink it back twice,
			// ending at the original scale.
			_idleTweener = _tweenerObj.DOScale(Vector3.one * 1.3F, 0.3F).SetLoops(4, LoopType.Yoyo).OnComplete(() => {
				_idleTweener = null;
				Invoke("StartIdleThings", 1.25F);
			});
		}

		public override void StopIdleThings()
		{
			if (_idleTweener != null) {
				// Without this callback, a running pulse no longer schedules another.
				_idleTweener.OnComplete(null);
				_idleTweener = null;
			}
			CancelInvoke("StartIdleThings");
		}
	}
}
