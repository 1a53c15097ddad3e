using UnityEngine;
using Zenject;

/// <summary>
/// Opens the popup chosen in the inspector.
/// </summary>
public class PopupButton : AbstractButton
{
	// Injects
	[Inject]
	private PopupManager _popupManager;

	[SerializeField]
	private PopupId _popupId;

	protected override void ButtonAction()
	{
		_popupManager.ShowPopup(_popupId);
	}
}
