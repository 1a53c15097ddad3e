// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour; activation runs the lifecycle.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> _components = new List<Component>();
    internal bool _activeSelf = true, _isAsset, _dontDestroy, _registered;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        _isAsset = EngineHost.InAssetScope;
        transform = new Transform { _go = this };
        _components.Add(transform);
        EngineHost.Register(this);
    }

    public bool activeSelf => _activeSelf;
    /// <summary>
    /// A destroyed object just reads as inactive here, where Unity throws MissingReferenceException
    /// on access.
    /// </summary>
    public bool activeInHierarchy => !_dead && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (_activeSelf == value) return;
        bool was = activeInHierarchy;
        _activeSelf = value;
        Lifecycle.Changed(this, was);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        c._go = this;
        _components.Add(c);
        if (c is MonoBehaviour mb && _registered)
        {
            EngineHost.RegisterBehaviour(mb);
            if (activeInHierarchy) Lifecycle.AwakeAndEnable(mb);
        }
        return c;
    }

    public T GetComponent<T>() { foreach (var c in _components) if (c is T t && !c._dead) return t; return default; }
    public Component GetComponent(Type type) { foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._dead) return c; return null; }
    public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in _components) if (c is T t && !c._dead) l.Add(t); return l.ToArray(); }
    public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default; }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var l = new List<T>();
        Collect(this, includeInactive, l);
        return l.ToArray();
    }
    private static void Collect<T>(GameObject go, bool includeInactive, List<T> into)
    {
        if (!includeInactive && !go.activeInHierarchy) return;
        into.AddRange(go.GetComponents<T>());
        foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, into);
    }
}

public class Component : Object
{
    internal GameObject _go;
    public GameObject gameObject => _go;
    public Transform transform => _go.transform;
    public override string name { get => _go.name; set => _go.name = value; }
    public T GetComponent<T>() => _go.GetComponent<T>();
    public Component GetComponent(Type type) => _go.GetComponent(type);
    public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>();
}

public class Behaviour : Component
{
    internal bool _enabled = true;
    public bool enabled
    {
        get => _enabled;
        set
        {
            if (_enabled == value) return;
            _enabled = value;
            if (this is MonoBehaviour mb) Lifecycle.EnabledChanged(mb);
        }
    }
    public bool isActiveAndEnabled => _enabled && _go != null && _go.activeInHierarchy;
}
