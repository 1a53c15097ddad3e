// Stand-in for the phone's system dialog (MobileSystemDialog, MobileSystemDialogButton): prints it; the host presses a button by its text.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MobileSystemDialogButton
{
    public readonly string Text;
    public readonly Action Action;

    public MobileSystemDialogButton(string text, Action action)
    {
        Text = text;
        Action = action;
    }
}

public class MobileSystemDialog
{
    // Host-facing: the dialog on screen, null when none.
    public static MobileSystemDialog Current { get; private set; }

    private readonly string _title, _body;
    private readonly List<MobileSystemDialogButton> _buttons;
    private readonly Action _onDismiss;

    static MobileSystemDialog()
    {
        EngineHost.OnReset += () => Current = null;
    }

    public MobileSystemDialog(string title, string body, List<MobileSystemDialogButton> buttons, Action onDismiss)
    {
        _title = title;
        _body = body;
        _buttons = buttons;
        _onDismiss = onDismiss;
    }

    public void Show()
    {
        Current = this;
        Debug.Log("dialog: " + _title + " | " + _body + " | " + string.Join(" ", _buttons.ConvertAll(b => "[" + b.Text + "]")));
    }

    // Host-facing: runs the button with that text and closes; false when there is none.
    public bool Press(string text)
    {
        var button = _buttons.Find(b => b.Text == text);
        if (button == null) return false;
        Current = null;
        button.Action?.Invoke();
        return true;
    }

    public void Dismiss()
    {
        Current = null;
        _onDismiss?.Invoke();
    }
}
