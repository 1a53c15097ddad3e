/*
 * Loads the scene chosen in the inspector with the default load screen; subclasses may override
 * LoadLevel.
 */
using UnityEngine;
using Zenject;

public class LevelChangerButton : AbstractButton
{
	// Injects
	[Inject]
	private LevelChanger _levelChanger;

	[SerializeField]
	private LevelId _levelId;

	protected override void ButtonAction()
	{
		LoadLevel();
	}

	protected virtual void LoadLevel()
	{
		_levelChanger.StartLoadLevel(_levelId);
	}
}
