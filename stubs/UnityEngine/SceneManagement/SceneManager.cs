// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are builders registered by the host, loaded at end of frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
    private static string _pending;

    public static void RegisterScene(string name, Action build) => _builders[name] = build;
    public static void LoadScene(string sceneName) => _pending = sceneName;

    internal static void ResetState() { _pending = null; }

    internal static void LoadPending()
    {
        if (_pending == null) return;
        var name = _pending;
        _pending = null;
        if (!_builders.TryGetValue(name, out var build))
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
            return;
        }
        foreach (var go in EngineHost.SceneObjects)
            if (go.transform.parent == null && !go._dontDestroy) Object.DestroyImmediate(go);
        // The loaded scene's name goes to standard output here, which Unity does not do on a scene
        // load.
        Console.Out.WriteLine("scene " + name);
        build();
    }
}
