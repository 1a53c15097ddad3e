/*
 * Turns the Escape key into a single back action. An open popup is closed first; otherwise the
 * back button is clicked, and failing that the close-app button. The key is ignored while a scene
 * load screen is showing.
 */
using UnityEngine;
using Zenject;

public class BackButtonController : MonoBehaviour
{
	[Inject]
	private LevelChanger _levelChanger;
	[Inject]
	private PopupManager _popupManager;
	/// <summary>
	/// These bindings are optional, so a scene may provide either button, both or neither; a null
	/// one is skipped.
	/// </summary>
	[InjectOptional(Id = "BackButton")]
	private tk2dUIItem _backButton;
	[InjectOptional(Id = "CloseAppButton")]
	private tk2dUIItem _closeAppButton;

	/// <summary>
	/// True from the load screen showing until it hides.
	/// </summary>
	private bool _isSceneLoading;

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) {
			OnBackButtonPressed();
		}
	}

	void OnEnable()
	{
		_levelChanger.OnLoadScreenShow += OnStartLoadScene;
		_levelChanger.OnLoadScreenHide += OnEndLoadScene;
	}

	void OnDisable()
	{
		_levelChanger.OnLoadScreenShow -= OnStartLoadScene;
		_levelChanger.OnLoadScreenHide -= OnEndLoadScene;
	}

	void OnStartLoadScene()
	{
		_isSceneLoading = true;
	}

	void OnEndLoadScene()
	{
		_isSceneLoading = false;
	}

	void OnBackButtonPressed()
	{
		if (_isSceneLoading)
			return;
		if (_popupManager.IsAnyPopupsOpened) {
			_popupManager.ClosePopup(null);
		}
		else if (_backButton != null) {
			_backButton.SimulateClick();
		}
		else if (_closeAppButton != null) {
			_closeAppButton.SimulateClick();
		}
	}
}
