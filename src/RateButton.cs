/*
 * Logs the press and hands off to the RateController singleton.
 */
using UnityEngine;

public class RateButton : AbstractButton
{
    protected override void ButtonAction()
    {
        Debug.Log("rate button pressed");
        SingletonMonoBehaviour<RateController>.Instance.RateNow();
    }
}
