/// <summary>
/// The tree: an item released inside its BoxCollider hangs on it.
/// </summary>
public class CustomTree : CustomTreeGettingObject
{
    protected override void ChangeObject(AbstractCustomTreeItem item)
    {
        item.onTree = true;
        SoundManager.PlaySound("s_rightInteract1");
    }
}
