// Stand-in for the Unity engine (UnityEngine): Transform (parent chain, position by scale, rotation stored only).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    private Transform _parent;
    private readonly List<Transform> _children = new List<Transform>();
    private Vector3 _localPosition, _localScale = Vector3.one;
    private Quaternion _localRotation;

    public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
    public Vector3 localScale { get => _localScale; set => _localScale = value; }
    public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
    public Vector3 localEulerAngles { get => _localRotation.eulerAngles; set => _localRotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

    public Vector3 position
    {
        // Rotation is ignored here, while Unity also rotates the local position by the parents'
        // rotations.
        get => _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition);
        set => _localPosition = _parent == null ? value : Divide(value - _parent.position, _parent.lossyScale);
    }

    public Transform parent => _parent;
    public Transform root => _parent == null ? this : _parent.root;
    public int childCount => _children.Count;

    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        var go = gameObject;
        bool was = go.activeInHierarchy;
        Vector3 pos = position, scale = lossyScale;
        SetParentRaw(p);
        // Only position and scale are kept here; Unity also keeps the world rotation when
        // worldPositionStays is true.
        if (worldPositionStays)
        {
            _localScale = p == null ? scale : Divide(scale, p.lossyScale);
            position = pos;
        }
        Lifecycle.Changed(go, was);
    }

    internal void SetParentRaw(Transform p)
    {
        _parent?._children.Remove(this);
        _parent = p;
        p?._children.Add(this);
    }

    internal void CopyLocal(Transform t)
    {
        _localPosition = t._localPosition;
        _localScale = t._localScale;
        _localRotation = t._localRotation;
    }

    public IEnumerator GetEnumerator() => new List<Transform>(_children).GetEnumerator();

    private static Vector3 Divide(Vector3 a, Vector3 b) =>
        new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
}
