/*
 * Base class for objects that can play idle behaviour. It registers with the injected
 * IdleController in Awake and unregisters in OnDestroy. Subclasses override the empty start and
 * stop hooks, and Available, which defaults to true, to leave or rejoin the random pool.
 */
using UnityEngine;
using Zenject;

public class IdleItem : MonoBehaviour
{
    [Inject]
    private IdleController _idleController;

    private bool _available = true;

    public virtual bool Available
    {
        get
        {
            return _available;
        }
        set
        {
            _available = value;
        }
    }

    public virtual void StartIdleThings()
    {

    }
    public virtual void StopIdleThings()
    {

    }

    protected virtual void Awake()
    {
        _idleController.RegisterIdleItem(this);
    }
    protected virtual void OnDestroy()
    {
        _idleController.UnregisterIdleItem(this);
    }
}
