using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

// The Unity player's part: starts the game, then runs frames for the commands read from stdin.
public static class Program
{
    public static void Main(string[] args)
    {
        // Host.Start already runs the first frame, so the Logo scene exists before the first
        // command is read.
        Host.Start(args);
        string line;
        // Ends on an engine quit request, at end of stdin, or when a command returns false.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
    }
}

public static class Host
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // Resets the engine, applies the options, registers prefabs and scenes, starts the project context and loads Logo.
    public static void Start(params string[] args)
    {
        EngineHost.Reset();
        // Options are read as name/value pairs. An unknown name is skipped along with its value,
        // and a final name with no value is ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--screen")
            {
                // "1024x768" gives 1024 by 768. A value that is not WIDTHxHEIGHT throws.
                var wh = args[i + 1].Split('x');
                Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), false);
            }
            else if (args[i] == "--prefs") PlayerPrefs.FilePath = args[i + 1];
            else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
        }
        // Prefabs must be registered before the Resources.Load below and before any scene builder
        // loads them.
        Prefabs.Register();
        Scenes.Register();
        var project = new GameObject("ProjectContext");
        // Keeps the project context alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(project);
        var installer = project.Add<GlobalInstaller>("connectionToStoreScreenPrefab", Resources.Load<GameObject>(Prefabs.ConnectionScreen));
        ProjectContext.Install(installer);
        SceneManager.LoadScene(LevelId.Logo.ToString());
        EngineHost.Frame();
    }

    // Runs one command; false when the host should end.
    public static bool Execute(string line)
    {
        // Splits at the first space only: "drag Ball 1 -2" gives "drag" and "Ball 1 -2".
        var parts = line.Trim().Split(' ', 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "": return true;
            case "quit": return false;
            // Seconds are parsed in the invariant culture, so "0.5" always works.
            case "wait": EngineHost.RunSeconds(float.Parse(arg, Inv)); return !EngineHost.QuitRequested;
            case "look": Look(); return true;
            case "tap":
                var item = Find(arg)?.GetComponents<tk2dUIItem>().FirstOrDefault(i => i.CanTap);
                if (item == null) { Console.WriteLine("no tappable " + arg); return true; }
                // The mouse-down press is set before the click is simulated.
                Input.PressMouseDown();
                item.SimulateClick();
                break;
            case "drag":
                // Needs a name and two coordinates; fewer parts throw. The z coordinate stays
                // where the item already is.
                var a = arg.Split(' ');
                var target = Find(a[0]);
                var drag = target == null ? null : EngineHost.SceneObjects.SelectMany(o => o.GetComponents<tk2dUIDragItem>())
                    .FirstOrDefault(d => d.enabled && d.uiItem != null && d.uiItem.gameObject == target && d.uiItem.CanTap);
                if (drag == null) { Console.WriteLine("no draggable " + a[0]); return true; }
                Input.PressMouseDown();
                drag.DragTo(new Vector3(float.Parse(a[1], Inv), float.Parse(a[2], Inv), drag.transform.position.z));
                break;
            case "key":
                if (arg != "escape") { Console.WriteLine("unknown key " + arg); return true; }
                Input.PressKeyUp(KeyCode.Escape);
                break;
            case "press":
                if (MobileSystemDialog.Current == null || !MobileSystemDialog.Current.Press(arg)) { Console.WriteLine("no dialog button " + arg); return true; }
                break;
            case "type":
                if (TouchScreenKeyboard.Current == null) { Console.WriteLine("no keyboard"); return true; }
                TouchScreenKeyboard.Current.text = arg;
                break;
            default: Console.WriteLine("unknown command " + parts[0]); return true;
        }
        // Every command that acts is followed by exactly one frame.
        EngineHost.Frame();
        return !EngineHost.QuitRequested;
    }

    // The active object whose path ends with the given name or path A/B ("(Clone)" ignored); of several, a tappable one made last (popups are on top).
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        // OrderBy is stable: tappable objects move to the end, and within each group the later
        // object in SceneObjects wins. Returns null when nothing matches.
        return EngineHost.SceneObjects.Where(o => o.activeInHierarchy && Matches(o, names)).OrderBy(o => o.GetComponents<tk2dUIItem>().Any(i => i.CanTap) ? 1 : 0).LastOrDefault();
    }

    private static bool Matches(GameObject go, string[] names)
    {
        var t = go.transform;
        // Walks from the object up to its parents: "Toys/Ball" matches a Ball whose parent is
        // Toys, whatever lies above Toys.
        for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || (t.name != names[i] && t.name != names[i] + "(Clone)")) return false;
        return true;
    }

    // Prints each active object that can be tapped or shows a sprite or a text.
    public static void Look()
    {
        foreach (var go in EngineHost.SceneObjects.Where(o => o.activeInHierarchy))
        {
            var tap = go.GetComponents<tk2dUIItem>().Any(i => i.CanTap);
            var sprite = go.GetComponent<tk2dBaseSprite>();
            var text = go.GetComponent<TextMeshPro>();
            if (!tap && sprite == null && text == null) continue;
            var p = go.transform.position;
            // Only the x scale is reported, and only when it differs from 1 by more than 0.001.
            var scale = go.transform.localScale.x;
            // A sprite's alpha takes precedence over a text's alpha.
            var alpha = sprite != null ? sprite.color.a : text != null ? text.color.a : 1;
            Console.WriteLine("  " + EngineHost.PathOf(go) + " (" + p.x.ToString("0.##", Inv) + ", " + p.y.ToString("0.##", Inv) + ")"
                + (tap ? " tap" : "") + (sprite != null ? " sprite " + sprite.CurrentSprite.name : "") + (text != null ? " text \"" + text.text + "\"" : "")
                + (Math.Abs(scale - 1) > 0.001f ? " scale " + scale.ToString("0.##", Inv) : "") + (alpha < 1 ? " alpha " + alpha.ToString("0.##", Inv) : ""));
        }
    }
}
