/*
 * Persists a "request succeeded" flag, whose getter is private, so other classes can only set it.
 * RequestAvailable returns false whatever the flag holds. The key is the same one
 * VotePopupRequestChecker uses, so the two classes read and write one stored value.
 */
using UnityEngine;

public class PushRequestPopupRequestChecker
{
    private SerializedPrefsBool _pushRequestSuccess;

    public bool PushRequestSuccess
    {
        private get
        {
            if (_pushRequestSuccess == null)
                _pushRequestSuccess = new SerializedPrefsBool("Common.PushRequestSuccess".EncryptToBase64(), false);
            return _pushRequestSuccess.Value;
        }
        set
        {
            if (_pushRequestSuccess == null)
                _pushRequestSuccess = new SerializedPrefsBool("Common.PushRequestSuccess".EncryptToBase64(), false);
            _pushRequestSuccess.Value = value;
        }
    }

    public bool RequestAvailable
    {
        get
        {
            return false;
        }
    }
}
