/*
 * Text field driven by the on-screen keyboard. Tapping opens a keyboard seeded with the current
 * text. Update copies the keyboard's text into the cache and mirrors it to the TextMeshPro label.
 * The setter and Update both show the empty-placeholder object only when the text is null or
 * empty, and raise OnTextChanged whenever the shown text changes.
 */
using UnityEngine;
using System;
using TMPro;

public class TextMeshProInput : AbstractButton
{
    public event Action<string> OnTextChanged;

    [SerializeField]
    private TextMeshPro channelInputField;
    [SerializeField]
    private GameObject emptyDisplayText;

    private string _cachedText = string.Empty;
    public string Text
    {
        get
        {
            return _cachedText;
        }
        set
        {
            // The setter writes the label itself, so the later Update comparison finds them equal
            // and does not raise the event a second time.
            if (_cachedText != value)
            {
                _cachedText = value;
                channelInputField.text = _cachedText;

                if (emptyDisplayText.activeSelf != string.IsNullOrEmpty(_cachedText))
                {
                    emptyDisplayText.SetActive(string.IsNullOrEmpty(_cachedText));
                }

                if (OnTextChanged != null)
                {
                    OnTextChanged(_cachedText);
                }
            }
        }
    }

    private TouchScreenKeyboard keyboard;

    private void Update()
    {
        // While the keyboard is open, its text overwrites the cache each frame. Once it closes,
        // the last copied text remains.
        if (keyboard != null && keyboard.active)
            _cachedText = keyboard.text;

        // This also undoes any external edit to the label: it resets the label to the cached text
        // and raises the event.
        if (!string.Equals(channelInputField.text, _cachedText))
        {
            channelInputField.text = _cachedText;

            if (emptyDisplayText.activeSelf != string.IsNullOrEmpty(_cachedText))
            {
                emptyDisplayText.SetActive(string.IsNullOrEmpty(_cachedText));
            }

            if (OnTextChanged != null)
            {
                OnTextChanged(_cachedText);
            }
        }
    }

    protected override void ButtonAction()
    {
        InputFieldClick();
    }

    private void InputFieldClick()
    {
        // A keyboard opens only where the platform supports one and none is showing. It uses the
        // default type, with autocorrection, multiline and secure input all off.
        if (TouchScreenKeyboard.isSupported && !TouchScreenKeyboard.visible)
            keyboard = TouchScreenKeyboard.Open(_cachedText, TouchScreenKeyboardType.Default, false, false, false);
    }
}
