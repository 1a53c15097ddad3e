// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, its lifecycle found by name, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal bool _awoken, _onEnabled, _started, _registered;

    /// <summary>
    /// Returns nothing, so there is no Coroutine to stop or to yield on; Unity's StartCoroutine
    /// returns one.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (!_go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started: '" + name + "' is inactive"); return; }
        var co = new Coroutine(this, routine);
        EngineHost._coroutines.Add(co);
        co.Step();
    }

    public void StopAllCoroutines() { foreach (var co in EngineHost._coroutines) if (co._owner == this) co._done = true; }

    public void Invoke(string methodName, float time) => AddInvoke(methodName, time, -1f);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => AddInvoke(methodName, time, repeatRate);
    public void CancelInvoke(string methodName) => EngineHost._invokes.RemoveAll(i => i.Owner == this && i.Method.Name == methodName);

    private void AddInvoke(string methodName, float time, float rate)
    {
        var m = Lifecycle.Find(GetType(), methodName);
        if (m == null) { Debug.LogError("Trying to Invoke " + GetType().Name + "." + methodName + ": no such method"); return; }
        EngineHost._invokes.Add(new EngineHost.InvokeTimer { Owner = this, Method = m, Due = EngineHost._time + time, Rate = rate });
    }
}

public sealed class WaitForEndOfFrame { }
public sealed class WaitForSeconds
{
    internal readonly float _seconds;
    public WaitForSeconds(float seconds) { _seconds = seconds; }
}

public sealed class Coroutine
{
    internal enum Wait { Frame, Seconds, EndOfFrame }
    internal readonly MonoBehaviour _owner;
    private readonly IEnumerator _routine;
    internal bool _done;
    internal Wait _wait;
    internal int _frame;
    internal double _due;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _routine = routine; }

    internal bool Ready(bool endOfFrame) => !_done && (endOfFrame ? _wait == Wait.EndOfFrame
        : _wait != Wait.EndOfFrame && _frame < EngineHost._frame && (_wait == Wait.Frame || EngineHost._time + 1e-6 >= _due));

    internal void Step()
    {
        if (_done) return;
        if (!_routine.MoveNext()) { _done = true; return; }
        if (_done) return;
        _frame = EngineHost._frame;
        switch (_routine.Current)
        {
            case WaitForSeconds w: _wait = Wait.Seconds; _due = EngineHost._time + w._seconds; return;
            case WaitForEndOfFrame _: _wait = Wait.EndOfFrame; return;
            // Any other yielded value, a nested IEnumerator or Coroutine included, waits just one
            // frame; Unity would wait for that routine to finish.
            default: _wait = Wait.Frame; return;
        }
    }
}

// Lifecycle methods by name (private too), cached per type; activation and deactivation as Unity orders them.
internal static class Lifecycle
{
    private static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

    internal static MethodInfo Find(Type type, string name)
    {
        if (_cache.TryGetValue((type, name), out var m)) return m;
        for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        return _cache[(type, name)] = m;
    }

    internal static void Call(MonoBehaviour mb, string name)
    {
        var m = Find(mb.GetType(), name);
        if (m != null) Call(mb, m);
    }

    internal static void Call(MonoBehaviour mb, MethodInfo m)
    {
        // An IEnumerator Start is only called, so its body never runs; Unity runs such a Start as
        // a coroutine.
        try { m.Invoke(mb, null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
    }

    internal static void AwakeAndEnable(MonoBehaviour mb)
    {
        if (!mb._awoken) { mb._awoken = true; Call(mb, "Awake"); }
        if (!mb._onEnabled && mb._enabled && !mb._dead && mb._go.activeInHierarchy) { mb._onEnabled = true; Call(mb, "OnEnable"); }
    }

    internal static void Disable(MonoBehaviour mb)
    {
        if (mb._onEnabled) { mb._onEnabled = false; Call(mb, "OnDisable"); }
    }

    internal static void EnabledChanged(MonoBehaviour mb)
    {
        if (!mb._registered || !mb._go.activeInHierarchy) return;
        if (mb._enabled) AwakeAndEnable(mb); else Disable(mb);
    }

    // Called after activeSelf or the parent changed; 'was' = activeInHierarchy before.
    internal static void Changed(GameObject go, bool was)
    {
        if (!go._registered) return;
        bool now = go.activeInHierarchy;
        if (!was && now) Activate(go);
        else if (was && !now) Deactivate(go);
    }

    private static void Activate(GameObject go)
    {
        foreach (var c in go._components.ToArray())
            if (c is MonoBehaviour mb && !mb._dead && go.activeInHierarchy) AwakeAndEnable(mb);
        foreach (Transform child in go.transform)
            if (child.gameObject._activeSelf && go.activeInHierarchy) Activate(child.gameObject);
    }

    internal static void Deactivate(GameObject go)
    {
        foreach (var c in go._components.ToArray())
            if (c is MonoBehaviour mb) { Disable(mb); mb.StopAllCoroutines(); }
        foreach (Transform child in go.transform)
            if (child.gameObject._activeSelf) Deactivate(child.gameObject);
    }
}
