using System;
using DG.Tweening;
using UnityEngine;
using Zenject;

/// <summary>
/// Base of the popups. Shows with a scale pop; the base hide shrinks it, calls back, then destroys it.
/// </summary>
public class PopupScreenWindow : MonoBehaviour
{
	// Injects
	[Inject]
	private PopupManager _manager;

	// Components
	[SerializeField]
	private tk2dUIItem _closeButton;

	public PopupId Id { get; private set; }

	public void Show(PopupId popupId, Action onShown)
	{
		Id = popupId;
		if (_closeButton != null)
			_closeButton.OnClick += OnCloseClick;
		OnShow(onShown);
	}

	public void Hide(Action onHidden)
	{
		if (_closeButton != null)
			_closeButton.OnClick -= OnCloseClick;
		OnHide(onHidden);
	}

	private void OnCloseClick()
	{
		_manager.ClosePopup();
	}

	protected virtual void OnShow(Action callback)
	{
		var scale = transform.localScale;
		transform.localScale = Vector3.zero;
		transform.DOScale(scale, 0.3f).SetEase(Ease.OutCubic).OnComplete(() => {
			if (callback != null)
				callback();
		});
	}

	protected virtual void OnHide(Action callback)
	{
		// Stops a show still running, so its callback never comes after the hide.
		transform.DOKill();
		transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InQuad).OnComplete(() => {
			if (callback != null)
				callback();
			Destroy(gameObject);
		});
	}
}
