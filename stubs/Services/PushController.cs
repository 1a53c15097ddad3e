// Stand-in for the local notifications service (PushController): prints what it is asked to schedule.
using UnityEngine;

public class PushController : SingletonMonoBehaviour<PushController>
{
    public bool IsAvailibale { get; set; }

    public void Create()
    {
        Debug.Log("push notifications created");
    }

    public void CreatePushes()
    {
        Debug.Log("pushes scheduled");
    }
}
