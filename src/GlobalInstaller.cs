/*
 * Registers the global Zenject bindings, each as a single shared instance. These cover the level
 * changer, a load screen built from a resource prefab, the in-app purchase services, config
 * ScriptableObjects from Resources paths under Configs, and two popup request checkers.
 */
using Shopping.Config;
using Store;
using UnityEngine;
using Zenject;

public class GlobalInstaller : MonoInstaller {
    [SerializeField] private GameObject connectionToStoreScreenPrefab;
    
    public override void InstallBindings() {
        Container.Bind<LevelChanger>().AsSingle();
        Container.Bind<LoadscreenManager>().FromComponentInNewPrefabResource("GUI/LoadscreenCameraPrefab").AsSingle();
        Container.Bind<InAppDictionary>().AsSingle();
        Container.Bind<IInAppManager>().To<GooglePlayInAppManager>().AsSingle();
        // NonLazy creates the InAppController from the serialized prefab when the container is
        // built, not at its first injection.
        Container.Bind<InAppController>().FromComponentInNewPrefab(connectionToStoreScreenPrefab).AsSingle().NonLazy();
        // Zenject collects both IInitializable bindings and calls Initialize on each one after the
        // container is built.
        Container.Bind<IInitializable>().To<ScreenNeverSleep>().AsSingle();
        Container.Bind<IInitializable>().To<FabricPurchaseEventTracker>().AsSingle();
        Container.Bind<CharacterConfigHolder>().FromNewScriptableObjectResource("Configs/CharacterConfigHolder").AsSingle();
        // This is the only config holder marked NonLazy, so it is created at startup rather than
        // on first use.
        Container.Bind<ShelfConfigHolder>().FromNewScriptableObjectResource("Configs/ShelfConfigHolder").AsSingle().NonLazy();
        Container.Bind<ProductsConfigHolder>().FromNewScriptableObjectResource("Configs/ProductsConfigHolder").AsSingle();
        Container.Bind<CycleCharacterConfigHolder>().FromNewScriptableObjectResource("Configs/CycleCharacterConfigHolder").AsSingle();
        Container.Bind<GameplayConfig>().FromNewScriptableObjectResource("Configs/GameplayConfig").AsSingle();
        
        Container.Bind<PushRequestPopupRequestChecker>().FromNew().AsSingle();
        Container.Bind<VotePopupRequestChecker>().FromNew().AsSingle();
    }
}
