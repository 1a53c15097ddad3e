/*
 * Creates one BackButtonController from the prefab eagerly at install, so it handles keys without
 * being requested.
 */
using UnityEngine;
using Zenject;

public class BackButtonInstaller : MonoInstaller<BackButtonInstaller>
{
	[SerializeField]
	private BackButtonController _backButtonPrefab;

	public override void InstallBindings()
	{
		Container.Bind<BackButtonController>().FromComponentInNewPrefab(_backButtonPrefab).AsSingle().NonLazy();
	}
}
