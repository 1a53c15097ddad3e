// Zenject replacement: installers and the host-facing project and scene contexts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        [Inject] protected DiContainer Container;

        public virtual void InstallBindings()
        {
        }
    }

    public class MonoInstaller<T> : MonoInstaller where T : MonoInstaller<T>
    {
    }

    // The root container that lives across scenes; dropped by EngineHost.Reset.
    public static class ProjectContext
    {
        static ProjectContext()
        {
            EngineHost.OnReset += () => Container = null;
        }

        public static DiContainer Container { get; private set; }

        public static void Install(params MonoInstaller[] installers)
        {
            Container = new DiContainer { KeepsObjects = true };
            foreach (var installer in installers)
                Object.DontDestroyOnLoad(installer.gameObject);
            Container.Install(installers);
            Container.Start();
        }
    }

    // One per scene: the host builds the scene with its roots inactive, adds bindings, then calls Run().
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        private readonly List<(Component component, object id)> _bindings = new List<(Component, object)>();

        public DiContainer Container { get; private set; }

        // Like a ZenjectBinding: the instance under its concrete type, with an id.
        public void AddBinding(Component component, object id = null)
        {
            _bindings.Add((component, id));
        }

        public void Run()
        {
            var sleeping = SceneObjects().Where(o => o.transform.parent == null && !o.activeSelf).ToList();
            Container = new DiContainer(ProjectContext.Container);
            foreach (var binding in _bindings)
                Container.Bind(binding.component.GetType()).WithId(binding.id).FromInstance(binding.component);
            Container.Install(Installers);
            foreach (var gameObject in SceneObjects())
                foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
                    if (!Container.WasInjected(behaviour))
                        Container.Inject(behaviour);
            Container.Start();
            foreach (var gameObject in sleeping)
                gameObject.SetActive(true);
        }

        // The scene's own objects, inactive too; DontDestroyOnLoad ones belong to the project.
        private static List<GameObject> SceneObjects()
        {
            return EngineHost.SceneObjects.Where(o => !o.transform.root.gameObject._dontDestroy).ToList();
        }
    }
}
