/*
 * Starts a random idle animation after a stretch without input, and stops it as soon as input
 * resumes. Registered IdleItems are candidates only while Available.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

public class IdleController : MonoBehaviour
{
    [Inject]
    private PopupManager _popupManager;

    private List<IdleItem> _idleItems = new List<IdleItem>();
    private IdleItem _currentIdleItem;

    [SerializeField]
    protected float _idleTime = 5f;
    protected float _currentIdleTime = 0f;

    private bool _someIdleThingsStarted = false;

    public virtual void RegisterIdleItem(IdleItem item)
    {
        _idleItems.Add(item);
    }
    public virtual void UnregisterIdleItem(IdleItem item)
    {
        _idleItems.Remove(item);
    }

    /// <summary>
    /// Only non-null, available items are drawn from. Update calls this only after confirming that
    /// some item is available.
    /// </summary>
    protected virtual void StartIdle()
    {
        Debug.Log("start idle");
        _currentIdleItem = _idleItems.FindAll(obj => obj != null && obj.Available).GetRandomItem();
        _currentIdleItem.StartIdleThings();
        _someIdleThingsStarted = true;
    }
    protected virtual void StopIdle()
    {
        if (_currentIdleItem != null)
        {
            _currentIdleItem.StopIdleThings();
            _currentIdleItem = null;
        }
        _currentIdleTime = 0f;
        _someIdleThingsStarted = false;
    }

    /// <summary>
    /// The timer advances only while nothing is running and some item is available. A touch, a
    /// mouse press, or an open popup resets it to zero. Because the comparison is strict, with
    /// _idleTime at 5 the idle starts on the first frame after 5 seconds have accumulated. Frames
    /// where no item is available leave the timer unchanged.
    /// </summary>
    private void Update()
    {
        if (!_someIdleThingsStarted 
           && !_idleItems.IsNullOrEmpty() 
           && _idleItems.Any(obj => obj.Available))
        {
            if (UnityEngine.Input.touchCount > 0
               || Input.GetMouseButtonDown(0)
               || _popupManager.IsAnyPopupsOpened)
            {
                _currentIdleTime = 0f;
            }
            else
            {
                _currentIdleTime += Time.deltaTime;
            }

            if (_currentIdleTime > _idleTime)
            {
                StartIdle();
            }
        }

        // The same input or popup check ends a running idle. StopIdle also resets the timer, so
        // the countdown starts fresh.
        if (_someIdleThingsStarted)
        {
            if (UnityEngine.Input.touchCount > 0
               || Input.GetMouseButtonDown(0)
               || _popupManager.IsAnyPopupsOpened)
            {
                StopIdle();
            }
        }
    }
}
