using System;
using Zenject;

/// <summary>
/// Loads scenes, with or without the load screen. A request while a load is under way is ignored.
/// </summary>
public class LevelChanger
{
	public event Action OnLoadScreenShow;
	public event Action OnLoadScreenHide;

	// Injects
	[Inject]
	private LoadscreenManager _loadscreenManager;

	private bool _isLoading;

	public void StartLoadLevel(LevelId levelId, bool showLoadScreen = true, bool fadeAnimation = false)
	{
		if (_isLoading)
			return;
		_isLoading = true;
		_loadscreenManager.LoadScene(levelId.ToString(), showLoadScreen, fadeAnimation, () => {
			if (OnLoadScreenShow != null)
				OnLoadScreenShow();
		}, () => {
			_isLoading = false;
			if (showLoadScreen && OnLoadScreenHide != null)
				OnLoadScreenHide();
		});
	}
}
