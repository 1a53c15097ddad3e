// Stand-in for the Unity engine (UnityEngine): Input fed by the host, Screen, TouchScreenKeyboard.
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode { Escape = 27 }

public static class Input
{
    private static readonly HashSet<KeyCode> _keysUp = new HashSet<KeyCode>();
    private static bool _mouseDown;

    public static void PressKeyUp(KeyCode key) => _keysUp.Add(key);
    public static void PressMouseDown() => _mouseDown = true;

    public static bool GetKeyUp(KeyCode key) => _keysUp.Contains(key);
    public static bool GetMouseButtonDown(int button) => button == 0 && _mouseDown;
    /// <summary>
    /// A host mouse press also counts as one touch; Unity's touchCount ignores the mouse.
    /// </summary>
    public static int touchCount => _mouseDown ? 1 : 0;

    internal static void EndFrame() { _keysUp.Clear(); _mouseDown = false; }
}

public static class Screen
{
    public static int width { get; private set; } = 1920;
    public static int height { get; private set; } = 1080;
    public static int sleepTimeout { get; set; }
    /// <summary>
    /// Ignores fullscreen, which Unity applies along with the size.
    /// </summary>
    public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

public enum TouchScreenKeyboardType { Default }

public class TouchScreenKeyboard
{
    internal static TouchScreenKeyboard _last;

    public string text { get; set; }
    public bool active { get; set; } = true;

    public static bool isSupported => true;
    public static bool visible => Current != null;
    public static TouchScreenKeyboard Current => _last != null && _last.active ? _last : null;

    public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType,
        bool autocorrection, bool multiline, bool secure)
    {
        return _last = new TouchScreenKeyboard { text = text ?? "" };
    }
}
