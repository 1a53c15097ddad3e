/*
 * On Awake, activates one of two tree layouts by screen aspect ratio, size1 for 4:3 and 3:2 and
 * size2 otherwise, and points the save button at that layout's controller.
 */
using UnityEngine;

public class CustomTreeSelectSizeObject : MonoBehaviour
{
    [SerializeField]
    GameObject size1;
    [SerializeField]
    GameObject size2;
    [SerializeField]
    CustomTreeSaveButton button;

    
    void Awake()
    {
        if(DeviceInfo.DeviceAspectRatio == DeviceAspectRatio.ratio_4x3 || DeviceInfo.DeviceAspectRatio == DeviceAspectRatio.ratio_3x2)
        {
            size1.SetActive(true);
            button.currentController = size1.GetComponent<CustomTreeController>();
        }
        else
        {
            size2.SetActive(true);
            button.currentController = size2.GetComponent<CustomTreeController>();
        }
    }
}
