// Stand-in for the Unity engine (UnityEngine): the player loop driven by the host (frames, destroy queue, reset), and Time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class EngineHost
{
    internal sealed class InvokeTimer { public MonoBehaviour Owner; public MethodInfo Method; public double Due; public float Rate; }

    internal static readonly List<GameObject> _objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
    internal static readonly List<InvokeTimer> _invokes = new List<InvokeTimer>();
    private static readonly List<Object> _destroyQueue = new List<Object>();
    internal static int _frame, _assetScope;
    internal static double _time;

    public static event Action AfterUpdate;
    public static event Action AfterLateUpdate;
    public static event Action OnReset;
    public static bool QuitRequested { get; set; }

    internal static bool InAssetScope => _assetScope > 0;

    // Live scene objects (not prefab assets), roots and children.
    public static IEnumerable<GameObject> SceneObjects
    {
        get { foreach (var go in _objects.ToArray()) if (!go._dead) yield return go; }
    }

    public static string PathOf(GameObject go) =>
        go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    public static void RunSeconds(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 60f); i > 0 && !QuitRequested; i--) Frame();
    }

    public static void Frame()
    {
        _frame++;
        _time += Time.deltaTime;
        foreach (var mb in _behaviours.ToArray())
            if (!mb._dead && !mb._started && mb.isActiveAndEnabled) { mb._started = true; Lifecycle.Call(mb, "Start"); }
        foreach (var mb in _behaviours.ToArray())
            if (!mb._dead && mb._started && mb.isActiveAndEnabled) Lifecycle.Call(mb, "Update");
        StepCoroutines(false);
        foreach (var timer in _invokes.ToArray())
        {
            if (timer.Owner._dead) { _invokes.Remove(timer); continue; }
            if (_time + 1e-6 < timer.Due || !_invokes.Contains(timer)) continue;
            if (timer.Rate > 0) timer.Due += timer.Rate; else _invokes.Remove(timer);
            Lifecycle.Call(timer.Owner, timer.Method);
        }
        AfterUpdate?.Invoke();
        foreach (var mb in _behaviours.ToArray())
            if (!mb._dead && mb._started && mb.isActiveAndEnabled) Lifecycle.Call(mb, "LateUpdate");
        AfterLateUpdate?.Invoke();
        StepCoroutines(true);
        foreach (var obj in _destroyQueue.ToArray())
            if (_destroyQueue.Remove(obj)) DestroyNow(obj);
        SceneManager.LoadPending();
        Input.EndFrame();
    }

    private static void StepCoroutines(bool endOfFrame)
    {
        foreach (var co in _coroutines.ToArray())
            if (co._owner._dead) co._done = true;
            else if (co.Ready(endOfFrame)) co.Step();
        _coroutines.RemoveAll(co => co._done);
    }

    public static void Reset()
    {
        foreach (var go in _objects.ToArray()) KillTree(go);
        foreach (var asset in Resources._cache.Values) if (asset is GameObject go) KillTree(go); else asset._dead = true;
        Resources._cache.Clear(); _objects.Clear(); _behaviours.Clear(); _coroutines.Clear(); _invokes.Clear(); _destroyQueue.Clear();
        _frame = _assetScope = 0;
        _time = 0;
        QuitRequested = false;
        Input.EndFrame();
        SceneManager.ResetState();
        PlayerPrefs.FilePath = null;
        Screen.SetResolution(1920, 1080, false);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        TouchScreenKeyboard._last = null;
        OnReset?.Invoke();
    }

    internal static void Register(GameObject go)
    {
        if (go._isAsset) return;
        if (!go._registered) { go._registered = true; _objects.Add(go); }
        foreach (var c in go._components) if (c is MonoBehaviour mb) RegisterBehaviour(mb);
        foreach (Transform child in go.transform) Register(child.gameObject);
    }

    internal static void RegisterBehaviour(MonoBehaviour mb)
    {
        if (!mb._registered) { mb._registered = true; _behaviours.Add(mb); }
    }

    internal static void QueueDestroy(Object obj)
    {
        if (!_destroyQueue.Exists(i => ReferenceEquals(i, obj))) _destroyQueue.Add(obj);
    }

    internal static void DestroyNow(Object obj)
    {
        if (obj._dead) return;
        // A Transform passed on its own is left alone without a message, while Unity logs an error
        // for destroying a Transform component.
        if (obj is GameObject go)
        {
            if (go.activeInHierarchy && go._registered) Lifecycle.Deactivate(go);
            CallOnDestroy(go);
            go.transform.SetParentRaw(null);
            KillTree(go);
        }
        else if (obj is Component c && !(c is Transform))
        {
            if (c is MonoBehaviour mb && mb._registered)
            {
                Lifecycle.Disable(mb);
                mb.StopAllCoroutines();
                if (mb._awoken) Lifecycle.Call(mb, "OnDestroy");
            }
            c._go._components.Remove(c);
            Kill(c);
        }
        else if (!(obj is Transform)) obj._dead = true;
    }

    private static void CallOnDestroy(GameObject go)
    {
        foreach (var c in go._components.ToArray())
            if (c is MonoBehaviour mb && mb._awoken && mb._registered && !mb._dead) Lifecycle.Call(mb, "OnDestroy");
        foreach (Transform child in go.transform) CallOnDestroy(child.gameObject);
    }

    private static void KillTree(GameObject go)
    {
        foreach (Transform child in go.transform) KillTree(child.gameObject);
        foreach (var c in go._components) Kill(c);
        Kill(go);
    }

    private static void Kill(Object obj)
    {
        obj._dead = true;
        if (obj is GameObject go) _objects.Remove(go);
        if (obj is MonoBehaviour mb) _behaviours.Remove(mb);
    }
}

public static class Time
{
    /// <summary>
    /// Always one sixtieth of a second, so each Frame advances the clock by exactly that; Unity
    /// measures the real time since the last frame.
    /// </summary>
    public static float deltaTime => 1f / 60f;
}
