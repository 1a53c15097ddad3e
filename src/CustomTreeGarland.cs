/*
 * A draggable garland piece for the custom tree with two looks, a default sprite and an on-tree
 * sprite, each with its own UI item. ItemSet (hanging it on a target) and ItemReturn (sending it
 * home) both call ChangeSprite, which crossfades the two sprites over half a second and points the
 * drag component at the visible look's UI item. SetToy makes the same switch at once when the
 * piece is placed directly, then records its home position.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CustomTreeGarland : AbstractCustomTreeItem
{
    [SerializeField]
    tk2dSprite defaltSprite;
    [SerializeField]
    tk2dSprite onTreeSprite;
    [SerializeField]
    tk2dUIItem defaltItem;
    [SerializeField]
    tk2dUIItem onTreeItem;
    [SerializeField]
    tk2dUIDragItem dragComponent;

    /// <summary>
    /// Holds the fade tweens from the last ChangeSprite call; the instant fades in SetToy are not
    /// added here.
    /// </summary>
    List<Tweener> fadeEffects = new List<Tweener>();

    protected override void ItemReturn()
    {
        // Stops any move or rotation tween still running on the transform so it cannot fight the
        // one-second return move.
        transform.DOKill();
        transform.DOMove(HomePosition, 1);
        ChangeSprite();
    }

    protected override void ItemSet(CustomTreeGettingObject obj)
    {
        // The target kills tweens on this transform and parents it before the look is switched.
        obj.SetItem(transform, this);
        ChangeSprite();
    }

    /// <summary>
    /// The drag component is disabled while its uiItem is swapped and re-enabled after, so it never
    /// runs bound to the hidden item. Fades still running from an earlier swap are killed first, so
    /// their completion cannot hide the sprite shown now.
    /// </summary>
    void ChangeSprite()
    {
        fadeEffects.ForEach(fade => fade.Kill());
        fadeEffects.Clear();
        if (onTree)
        {
            dragComponent.enabled = false;
            // Fades the default sprite out and deactivates it only when the fade ends, so it stays
            // visible while it dims.
            fadeEffects.Add(DOTween.ToAlpha(() => defaltSprite.color, x => defaltSprite.color = x, 0, 0.5f).
                OnComplete(() => defaltSprite.gameObject.SetActive(false)));
            onTreeSprite.gameObject.SetActive(true);
            fadeEffects.Add(DOTween.ToAlpha(() => onTreeSprite.color, x => onTreeSprite.color = x, 1, 0.5f));
            NewUiItem(onTreeItem);
            dragComponent.uiItem = onTreeItem;
            dragComponent.enabled = true;
            
        }
        else
        {
            dragComponent.enabled = false;
            defaltSprite.gameObject.SetActive(true);
            fadeEffects.Add(DOTween.ToAlpha(() => defaltSprite.color, x => defaltSprite.color = x, 1, 0.5f));
            fadeEffects.Add(DOTween.ToAlpha(() => onTreeSprite.color, x => onTreeSprite.color = x, 0, 0.5f).
                OnComplete(() => onTreeSprite.gameObject.SetActive(false)));
            transform.DOLocalRotate(Vector3.zero, 1);
            NewUiItem(defaltItem);
            dragComponent.uiItem = defaltItem;
            dragComponent.enabled = true;
        }
    }

    public override void SetToy(bool onTree, Vector3 setPosition, Transform parent)
    {
        this.onTree = onTree;

        transform.SetParent(parent);

        if (onTree)
        {
            // Makes the same switch as ChangeSprite, but with zero-duration tweens, so the look
            // appears without a visible fade.
            dragComponent.enabled = false;
            DOTween.ToAlpha(() => defaltSprite.color, x => defaltSprite.color = x, 0, 0).
            OnComplete(() => defaltSprite.gameObject.SetActive(false));

            onTreeSprite.gameObject.SetActive(true);
            DOTween.ToAlpha(() => onTreeSprite.color, x => onTreeSprite.color = x, 1, 0);

            NewUiItem(onTreeItem);
            dragComponent.uiItem = onTreeItem;
            dragComponent.enabled = true;
        }
        else
        {
            dragComponent.enabled = false;
            defaltSprite.gameObject.SetActive(true);
            DOTween.ToAlpha(() => defaltSprite.color, x => defaltSprite.color = x, 1, 0);

            DOTween.ToAlpha(() => onTreeSprite.color, x => onTreeSprite.color = x, 0, 0).
            OnComplete(() => onTreeSprite.gameObject.SetActive(false));
            transform.DOLocalRotate(Vector3.zero, 1);
            NewUiItem(defaltItem);
            dragComponent.uiItem = defaltItem;
            dragComponent.enabled = true;
        }

        transform.localPosition = setPosition;
        transform.localScale = transform.parent.localScale;

        // Taken after the local position is set, so ItemReturn's world-space DOMove later flies
        // back to this exact spot.
        HomePosition = transform.position;
    }

    public override void DisableEditing()
    {
        base.DisableEditing();
        // Both UI items and the drag component are turned off, since either look may be the one
        // shown.
        defaltItem.enabled = false;
        onTreeItem.enabled = false;
        dragComponent.enabled = false;
    }
}
