// Stand-in for 2D Toolkit's UI item (tk2dUIItem): a tappable object whose taps come from the host.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;

    // Host-facing: a tap reaches the item only while it is live and its collider, if any, is on.
    public bool CanTap
    {
        get
        {
            var box = GetComponent<BoxCollider>();
            return gameObject.activeInHierarchy && enabled && (box == null || box.enabled);
        }
    }

    public void SimulateClick()
    {
        Down();
        Release();
        OnClick?.Invoke();
    }

    internal void Down() { OnDown?.Invoke(); }

    internal void Release() { OnRelease?.Invoke(); }
}
