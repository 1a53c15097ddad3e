// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, in memory, mirrored to a JSON file when the host sets FilePath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine;

public static class PlayerPrefs
{
    private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
    private static string _filePath;

    public static string FilePath
    {
        set
        {
            _filePath = value;
            _values.Clear();
            if (value == null || !File.Exists(value)) return;
            foreach (var p in JObject.Parse(File.ReadAllText(value)).Properties())
                _values[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value : (object)(string)p.Value;
        }
    }

    public static int GetInt(string key, int defaultValue) => _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static bool HasKey(string key) => _values.ContainsKey(key);

    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetString(string key, string value) => Set(key, value ?? "");

    public static void Save()
    {
        if (_filePath != null) File.WriteAllText(_filePath, JsonConvert.SerializeObject(_values, Formatting.Indented));
    }

    /// <summary>
    /// Each SetInt or SetString writes the whole file at once here, unlike Unity, which writes
    /// preferences to disk on Save or when the application quits.
    /// </summary>
    private static void Set(string key, object value) { _values[key] = value; Save(); }
}
