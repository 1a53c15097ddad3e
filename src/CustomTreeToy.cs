/*
 * A tree toy that returns home with a one-second move, or is hung on a target that parents it.
 * SetToy places it directly: parented, rotation zeroed when on the tree, positioned, home recorded
 * and scaled to the parent.
 */
using DG.Tweening;
using UnityEngine;

public class CustomTreeToy : AbstractCustomTreeItem
{
    protected override void ItemReturn()
    {
        transform.DOMove(HomePosition, 1);
    }

    protected override void ItemSet(CustomTreeGettingObject obj)
    {
        obj.SetItem(transform, this);
    }

    public override void SetToy(bool onTree, Vector3 setPosition, Transform parent)
    {
        this.onTree = onTree;

        transform.SetParent(parent);

        if (onTree)
        {
            transform.localRotation = Quaternion.Euler(Vector3.zero);
        }

        transform.localPosition = setPosition;
        // The world position is read after the local placement, so ItemReturn's DOMove targets
        // this spot.
        HomePosition = transform.position;
        transform.localScale = transform.parent.localScale;
    }

    public override void DisableEditing()
    {
        base.DisableEditing();
        uiItem.enabled = false;
        GetComponent<tk2dUIDragItem>().enabled = false;
    }
}
