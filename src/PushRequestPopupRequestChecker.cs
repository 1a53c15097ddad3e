using UnityEngine;

public class PushRequestPopupRequestChecker
{
    private SerializedPrefsBool _pushRequestSucccess;

    /// <summary>
    /// Created on first access with false as the default. The getter is private, so only this class
    /// reads it and others can only set it.
    /// </summary>
    public bool PushRequestSuccess
    {
        private get
        {
            if (_pushRequestSucccess == null)
                _pushRequestSucccess = new SerializedPrefsBool("Common.PushRequestSuccess".EncryptToBase64(), false);
            return _pushRequestSucccess.Value;
        }
        set
        {
            if (_pushRequestSucccess == null)
                _pushRequestSucccess = new SerializedPrefsBool("Common.PushRequestSuccess".EncryptToBase64(), false);
            _pushRequestSucccess.Value = value;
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
