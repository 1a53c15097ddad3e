// Stand-in for the Unity engine (UnityEngine): Debug, Application, attributes, BoxCollider and Bounds.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine;

public static class Debug
{
    /// <summary>
    /// Color tags are stripped, where Unity's console shows them as colors.
    /// </summary>
    private static void Write(object message) =>
        Console.Out.WriteLine(Regex.Replace(message?.ToString() ?? "Null", "</?color[^>]*>", ""));
    public static void Log(object message) => Write(message);
    public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args));
    public static void LogError(object message) => Write(message);
}

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

public static class Application
{
    /// <summary>
    /// Always Android, whatever runs it.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.Android;
    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    public static int targetFrameRate { get; set; } = -1;
    public static void OpenURL(string url) => Console.Out.WriteLine("open url " + url);
    public static void Quit()
    {
        Console.Out.WriteLine("quit");
        // Nothing stops here; EngineHost.RunSeconds just runs no further frames.
        EngineHost.QuitRequested = true;
    }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

public class Collider : Component
{
    public bool enabled { get; set; } = true;
}

public class BoxCollider : Collider
{
    public Vector3 size { get; set; } = Vector3.one;
    public Bounds bounds
    {
        get
        {
            var s = transform.lossyScale;
            var abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            // Only position, scale and size count; Unity also applies the collider's center and
            // rotation.
            return new Bounds(transform.position, Vector3.Scale(abs, size));
        }
    }
}

public struct Bounds
{
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public Vector3 extents => size / 2f;
    public Vector3 min => center - extents;
    public Vector3 max => center + extents;
    // A zero depth counts as infinite depth (2D colliders).
    public bool Contains(Vector3 p) =>
        p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && (size.z == 0f || (p.z >= min.z && p.z <= max.z));
}
