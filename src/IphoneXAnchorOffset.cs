/*
 * On Awake, copies the serialized pixel offset onto the tk2d camera anchor when the IsIphoneX
 * check passes.
 */
using UnityEngine;

public class IphoneXAnchorOffset : MonoBehaviour
{
    [SerializeField]
    private tk2dCameraAnchor anchor;
    [SerializeField]
    private Vector2 anchorOffset = Vector2.zero;
    private bool IsIphoneX
	{
		get
		{
			return false;
		}
	}

	private void Awake()
	{
		if (IsIphoneX)
		{
			this.anchor.AnchorOffsetPixels = this.anchorOffset;
		}
	}
}
