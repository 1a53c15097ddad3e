/*
 * A singleton that keeps a persisted flag, defaulting to true, and on RateNow clears the flag and
 * opens the voting link. The flag is created in OnAwake, so RateNow must run after it.
 */
using UnityEngine;

public class RateController : SingletonMonoBehaviour<RateController>
{
    public SerializedPrefsBool IsVotingAvailibale;
    protected override void OnAwake()
    {
        IsVotingAvailibale = new SerializedPrefsBool("RateController.IsVotingAvailibale_01".EncryptToBase64(), true);
    }

    public void RateNow()
    {
        Transition();
    }
    private void Transition()
    {
        SingletonMonoBehaviour<RateController>.Instance.IsVotingAvailibale.Value = false;
        Application.OpenURL(ServicesIds.VotingURL);
    }
}
