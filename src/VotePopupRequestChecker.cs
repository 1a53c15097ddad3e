/*
 * Decides whether the vote popup may be shown. It may be shown only when the stored success flag
 * is false, and the completed shopping cycle count is exactly 2 or 6 and differs from the last
 * count at which the popup was shown. The flag shares its stored key with
 * PushRequestPopupRequestChecker.
 */
using UnityEngine;

public class VotePopupRequestChecker
{
    private SerializedPrefsBool _voteRequestSuccess;

    public bool VoteRequestSuccess
    {
        private get
        {
            if (_voteRequestSuccess == null)
                _voteRequestSuccess = new SerializedPrefsBool("Common.PushRequestSuccess".EncryptToBase64(), false);
            return _voteRequestSuccess.Value;
        }
        set
        {
            if (_voteRequestSuccess == null)
                _voteRequestSuccess = new SerializedPrefsBool("Common.PushRequestSuccess".EncryptToBase64(), false);
            _voteRequestSuccess.Value = value;
        }
    }

    public bool RequestAvailable
    {
        get
        {
            // Example: with 2 completed cycles, a last-shown value of 0 and the flag false, this
            // returns true. Once LastVoteShowShoppingCycle is set to 2, it returns false until the
            // count reaches 6.
            if (!VoteRequestSuccess && GameSettings.CompleteShoppingCycles != GameSettings.LastVoteShowShoppingCycle)
            {
                if (GameSettings.CompleteShoppingCycles == 2 || GameSettings.CompleteShoppingCycles == 6)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
