// Stand-in for 2D Toolkit's scrollable area (tk2dUIScrollableArea): Value 0..1 slides its content along x.
using UnityEngine;

/// <summary>
/// Read-only in this stub, fixed by the serialized field; 2D Toolkit's ContentLength can also be
/// set.
/// </summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
    public tk2dUIItem backgroundUIItem;
    public GameObject contentContainer;
    [SerializeField] private float _value, _contentLength, _visibleAreaLength;

    public float Value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); Place(); }
    }

    public float ContentLength
    {
        get { return _contentLength; }
    }

    public float VisibleAreaLength
    {
        get { return _visibleAreaLength; }
        set { _visibleAreaLength = value; Place(); }
    }

    private void Place()
    {
        if (contentContainer == null) return;
        var t = contentContainer.transform;
        t.localPosition = new Vector3(-_value * (_contentLength - _visibleAreaLength), t.localPosition.y, t.localPosition.z);
    }
}
