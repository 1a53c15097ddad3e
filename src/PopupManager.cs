using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

/// <summary>
/// Popup camera of a scene: opens popups on top of each other and closes the top one.
/// </summary>
public class PopupManager : MonoBehaviour
{
	public event Action<PopupId> OnPopupShow;
	public event Action<PopupId> OnPopupHide;

	// Injects
	[Inject]
	private PopupFactory _popupFactory;

	private List<PopupScreenWindow> _popups = new List<PopupScreenWindow>();

	public bool IsAnyPopupsOpened
	{
		get {
			return _popups.Count > 0;
		}
	}

	public void ShowPopup(PopupId popupId, Action onShown = null, params object[] refData)
	{
		var popup = _popupFactory.Create(popupId, refData);
		popup.transform.SetParent(transform, false);
		_popups.Add(popup);
		if (OnPopupShow != null)
			OnPopupShow(popupId);
		popup.Show(popupId, onShown);
	}

	/// <summary>
	/// The popup counts as closed at once; onClosed runs when its hide ends.
	/// </summary>
	public void ClosePopup(Action onClosed = null)
	{
		if (_popups.Count == 0)
			return;
		var popup = _popups[_popups.Count - 1];
		_popups.RemoveAt(_popups.Count - 1);
		if (OnPopupHide != null)
			OnPopupHide(popup.Id);
		popup.Hide(onClosed);
	}
}
