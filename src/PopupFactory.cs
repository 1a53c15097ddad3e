using UnityEngine;
using Zenject;

public class PopupFactory
{
	private const string PopupsPath = "Popups/";

	// Injects
	[Inject]
	private DiContainer _container;

	/// <summary>
	/// The refData are handed to the popup's injection as extra arguments.
	/// </summary>
	public PopupScreenWindow Create(PopupId popupId, object[] refData)
	{
		var prefab = Resources.Load<PopupScreenWindow>(PopupsPath + popupId);
		return _container.InstantiatePrefabForComponent<PopupScreenWindow>(prefab, refData);
	}
}
