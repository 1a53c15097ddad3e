// Stand-in for 2D Toolkit's drag item, camera anchor and sprite animator (tk2dUIDragItem, tk2dCameraAnchor, tk2dSpriteAnimator).
using UnityEngine;

public class tk2dUIDragItem : MonoBehaviour
{
    public tk2dUIItem uiItem;

    // Host-facing: press, move this object to the world point, release.
    public void DragTo(Vector3 world)
    {
        uiItem.Down();
        transform.position = world;
        uiItem.Release();
    }
}

public class tk2dCameraAnchor : MonoBehaviour
{
    public Vector2 AnchorOffsetPixels;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play(string clipName)
    {
        Debug.Log("animation " + name + " plays " + clipName);
    }

    public void StopAndResetFrame()
    {
        Debug.Log("animation " + name + " stopped");
    }
}
