/*
 * Keeps inactive copies of one prefab on a stack for reuse. The constructor makes count copies up
 * front; taking one pops a free copy, or makes a new one when the stack is empty, and activates
 * it, while releasing deactivates it and pushes it back. Every copy is made through the Zenject
 * container and parented under the given transform.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

/// <summary>
/// Pool of copies of one prefab, made through the container so they get injected.
/// </summary>
public class GenericPool<T> where T : Component
{
    private readonly DiContainer _container;
    private readonly GameObject _origin;
    private readonly Transform _parent;
    private readonly Stack<T> _freeObjects = new Stack<T>();

    public GenericPool(DiContainer container, GameObject origin, int count, Transform parent)
    {
        _container = container;
        _origin = origin;
        _parent = parent;
        for (var i = 0; i < count; i++)
        {
            ReleaseObject(Create());
        }
    }

    public T GetObjectFromPool()
    {
        var result = _freeObjects.Count > 0 ? _freeObjects.Pop() : Create();
        result.gameObject.SetActive(true);
        return result;
    }

    public void ReleaseObject(T obj)
    {
        obj.gameObject.SetActive(false);
        _freeObjects.Push(obj);
    }

    public T GetOrigin()
    {
        return _origin.GetComponent<T>();
    }

    private T Create()
    {
        var result = _container.InstantiatePrefabForComponent<T>(_origin);
        result.transform.SetParent(_parent);
        return result;
    }
}
