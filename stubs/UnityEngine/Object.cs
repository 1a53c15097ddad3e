// Stand-in for the Unity engine (UnityEngine): Object (null semantics, Instantiate as a deep clone, Destroy) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool _dead;
    private string _name = "";

    public virtual string name { get => _name; set => _name = value; }

    public static bool operator ==(Object a, Object b)
    {
        bool aNull = (object)a == null || a._dead, bNull = (object)b == null || b._dead;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => other is Object o ? this == o : other == null && _dead;
    public override int GetHashCode() => base.GetHashCode();
    /// <summary>
    /// Gives the short type name, as in Cube (GameObject); Unity writes the full one, Cube
    /// (UnityEngine.GameObject).
    /// </summary>
    public override string ToString() => name + " (" + GetType().Name + ")";

    /// <summary>
    /// Only GameObjects and components can be cloned: a ScriptableObject fails the cast to
    /// Component, while Unity copies it.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

    public static void Destroy(Object obj) { if (obj != null) EngineHost.QueueDestroy(obj); }
    public static void DestroyImmediate(Object obj) { if (obj != null) EngineHost.DestroyNow(obj); }

    public static void DontDestroyOnLoad(Object target)
    {
        var go = target as GameObject ?? (target as Component)?.gameObject;
        // Marks the root even when given a child; Unity warns and applies it only to root objects.
        if (go != null) go.transform.root.gameObject._dontDestroy = true;
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        foreach (var go in EngineHost.SceneObjects)
        {
            if (!go.activeInHierarchy) continue;
            if (go is T g) return g;
            foreach (var c in go._components) if (c is T t && !c._dead) return t;
        }
        return null;
    }
}

public class ScriptableObject : Object
{
    /// <summary>
    /// Only runs the constructor; Unity also calls Awake and OnEnable on the new instance.
    /// </summary>
    public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
}

// Instantiate: clones a hierarchy; Unity object references inside it point to the copies.
internal static class Cloner
{
    private static readonly MethodInfo _memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    public static Object Clone(Object original, Transform parent)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var srcGo = original as GameObject ?? ((Component)original).gameObject;
        var root = CloneObject(srcGo, map);
        root.name = srcGo.name + "(Clone)";
        foreach (var pair in new List<KeyValuePair<object, object>>(map))
            if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
        if (parent != null) root.transform.SetParentRaw(parent);
        EngineHost.Register(root);
        if (srcGo._activeSelf) root.SetActive(true);
        return (Object)map[original];
    }

    private static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
    {
        var go = new GameObject(src.name) { _activeSelf = false };
        map[src] = go;
        map[src.transform] = go.transform;
        go.transform.CopyLocal(src.transform);
        foreach (var c in src._components)
        {
            if (c is Transform || c._dead) continue;
            var copy = (Component)Activator.CreateInstance(c.GetType(), true);
            copy._go = go;
            if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
            go._components.Add(copy);
            map[c] = copy;
        }
        foreach (Transform child in src.transform)
        {
            var cc = CloneObject(child.gameObject, map);
            cc._activeSelf = child.gameObject._activeSelf;
            cc.transform.SetParentRaw(go.transform);
        }
        return go;
    }

    private static void CopyFields(object src, object dst, Dictionary<object, object> map)
    {
        // Copies every instance field, private unmarked ones too; Unity's Instantiate copies only
        // serialized fields, leaving others at their initial values.
        for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
    }

    private static object CopyValue(object v, Dictionary<object, object> map)
    {
        if (v == null || v is string || v.GetType().IsValueType) return v;
        if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
        if (v is Delegate) return null;
        if (map.TryGetValue(v, out var done)) return done;
        var type = v.GetType();
        if (v is IList list && (v is Array || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
        {
            var copy = v is Array arr ? (IList)arr.Clone() : (IList)Activator.CreateInstance(type);
            map[v] = copy;
            for (int i = 0; i < list.Count; i++)
                if (v is Array) copy[i] = CopyValue(list[i], map); else copy.Add(CopyValue(list[i], map));
            return copy;
        }
        if (type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace?.StartsWith("System") != true)
        {
            var copy = _memberwise.Invoke(v, null);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }
        // other plain reference objects: a shallow copy (generic collections: a new one with the same items)
        var ctor = type.Namespace != "System.Collections.Generic" ? null
            : Array.Find(type.GetConstructors(), c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInstanceOfType(v));
        return map[v] = ctor != null ? ctor.Invoke(new[] { v }) : _memberwise.Invoke(v, null);
    }
}
