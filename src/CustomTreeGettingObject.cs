using DG.Tweening;
using UnityEngine;

/// <summary>
/// Target a tree item is dropped onto. It takes ownership by reparenting, then lets the subclass
/// react.
/// </summary>
public abstract class CustomTreeGettingObject : MonoBehaviour
{
    public void SetItem(Transform obj, AbstractCustomTreeItem item)
    {
        // A return move still running would carry the item off the spot it was hung on.
        obj.DOKill();
        // Reparent before ChangeObject so the subclass already sees the item as its child.
        obj.SetParent(transform);

        ChangeObject(item);
    }

    protected abstract void ChangeObject(AbstractCustomTreeItem item);
}
