/*
 * Binds PopupManager as a single instance, taken from a component on a new instance of the popup
 * camera prefab. PopupFactory is bound as a singleton.
 */
using Zenject;
using UnityEngine;

public class PopupsInstaller : MonoInstaller
{
    [SerializeField]
    private GameObject popupCameraPrefab;

    public override void InstallBindings()
    {
        Container.Bind<PopupManager>().FromComponentInNewPrefab(popupCameraPrefab).AsSingle();
        Container.Bind<PopupFactory>().AsSingle();
    }
}
