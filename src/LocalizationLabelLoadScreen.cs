/*
 * On each label refresh, picks a random key from the serialized list and stores it in _key before
 * the base class resolves the text.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationLabelLoadScreen : LocalizationLabel
{
    [SerializeField]
    private List<string> _keys = new List<string>();

    protected override void SetLabel(string languageCode)
    {
        _key = _keys.GetRandomItem();
        base.SetLabel(languageCode);
    }
}
