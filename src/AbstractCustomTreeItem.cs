using UnityEngine;

/// <summary>
/// A toy or garland that is dragged onto the tree or back home. A release inside the tree's box
/// hangs it there; anywhere else sends it home.
/// </summary>
public abstract class AbstractCustomTreeItem : MonoBehaviour
{
    [SerializeField]
    protected tk2dUIItem uiItem;

    public bool onTree;

    public Vector3 HomePosition { get; set; }
    public Transform HomeParent { get; private set; }

    protected virtual void Awake()
    {
        HomePosition = transform.position;
        HomeParent = transform.parent;
        uiItem.OnRelease += OnRelease;
    }

    /// <summary>
    /// Drags continue through the new item from now on.
    /// </summary>
    protected void NewUiItem(tk2dUIItem item)
    {
        uiItem.OnRelease -= OnRelease;
        uiItem = item;
        uiItem.OnRelease += OnRelease;
    }

    private void OnRelease()
    {
        var tree = FindObjectOfType<CustomTreeGettingObject>();
        if (tree != null && tree.GetComponent<BoxCollider>().bounds.Contains(transform.position))
        {
            ItemSet(tree);
        }
        else
        {
            onTree = false;
            transform.SetParent(HomeParent);
            ItemReturn();
        }
    }

    protected abstract void ItemSet(CustomTreeGettingObject obj);

    protected abstract void ItemReturn();

    public abstract void SetToy(bool onTree, Vector3 setPosition, Transform parent);

    public virtual void DisableEditing()
    {
        uiItem.OnRelease -= OnRelease;
    }
}
