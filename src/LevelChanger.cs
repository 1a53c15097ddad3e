using System;
using Zenject;

/// <summary>
/// Loads scenes, with or without the load screen. A request while a load is under way is ignored.
/// </summary>
public class LevelChanger
{
	public event Action OnLoadScreenHide;

	private Action _onLoadScreenShow;
	private bool _isLoadScreenShown;

	/// <summary>
	/// A subscriber that comes while the load screen shows, such as the new scene's, is told at once.
	/// </summary>
	public event Action OnLoadScreenShow
	{
		add {
			_onLoadScreenShow += value;
			if (_isLoadScreenShown)
				value();
		}
		remove {
			_onLoadScreenShow -= value;
		}
	}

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
			_isLoadScreenShown = true;
			if (_onLoadScreenShow != null)
				_onLoadScreenShow();
		}, () => {
			_isLoading = false;
			_isLoadScreenShown = false;
			if (showLoadScreen && OnLoadScreenHide != null)
				OnLoadScreenHide();
		});
	}
}
