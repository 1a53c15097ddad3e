/*
 * On Start, shows the 4:3 object group and hides the other one when the device aspect ratio is
 * 4:3. On any other ratio it does the reverse, so exactly one group ends up active.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour {
    [SerializeField]
    private GameObject objects4x3;
    [SerializeField]
    private GameObject objectsOther;

    // Use this for initialization
    private void Start () {
        if (DeviceInfo.DeviceAspectRatio == DeviceAspectRatio.ratio_4x3)
        {
            objects4x3.SetActive(true);
            objectsOther.SetActive(false);
        }
        else
        {
            objects4x3.SetActive(false);
            objectsOther.SetActive(true);
        }
    }
}
