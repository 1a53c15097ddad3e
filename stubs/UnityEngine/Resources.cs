// Stand-in for the Unity engine (UnityEngine): Resources (prefabs registered by the host, ScriptableObject assets read from JSON).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine;

public static class Resources
{
    private static readonly Dictionary<string, Func<GameObject>> _prefabs = new Dictionary<string, Func<GameObject>>();
    internal static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

    public static void RegisterPrefab(string path, Func<GameObject> build) => _prefabs[path] = build;

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

    public static Object Load(string path, Type type)
    {
        if (!_cache.TryGetValue(path, out var asset))
        {
            if (_prefabs.TryGetValue(path, out var build))
            {
                EngineHost._assetScope++;
                try { asset = build(); }
                finally { EngineHost._assetScope--; }
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                // Without a registered prefab only ScriptableObject types load, from a JSON file
                // under Resources beside the program; any other type gives null here, unlike
                // Unity, which also loads textures, audio and other asset kinds.
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                asset = UnityJson.Read(File.ReadAllText(file), type);
                asset.name = Path.GetFileName(path);
            }
            if (asset == null) return null;
            _cache[path] = asset;
        }
        if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
        return type.IsInstanceOfType(asset) ? asset : null;
    }
}

// Fills objects the way Unity's serializer does: public fields and [SerializeField] fields, no properties.
internal static class UnityJson
{
    private static readonly JsonSerializer _serializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        ContractResolver = new FieldResolver(),
        Converters = { new ObjectRefConverter() },
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
    });

    internal static ScriptableObject Read(string json, Type type)
    {
        var so = ScriptableObject.CreateInstance(type);
        using (var reader = new JsonTextReader(new StringReader(json))) _serializer.Populate(reader, so);
        return so;
    }

    private sealed class FieldResolver : DefaultContractResolver
    {
        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            contract.Converter = null;
            contract.OverrideCreator = null;
            contract.CreatorParameters.Clear();
            if (objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null && !objectType.IsValueType)
                contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
            return contract;
        }

        /// <summary>
        /// Fields of any nested class are filled here, while Unity's serializer only fills the
        /// fields of custom classes marked [Serializable].
        /// </summary>
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var list = new List<JsonProperty>();
            var seen = new HashSet<string>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!seen.Add(f.Name)) continue;
                    list.Add(new JsonProperty
                    {
                        PropertyName = f.Name, UnderlyingName = f.Name, PropertyType = f.FieldType, DeclaringType = f.DeclaringType,
                        ValueProvider = new ReflectionValueProvider(f), Readable = true, Writable = true,
                    });
                }
            return list;
        }
    }

    // A string in a field of a prefab or asset type is the resource path of that prefab or asset.
    private sealed class ObjectRefConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);
        public override bool CanWrite => false;
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Unity keeps such a reference as an asset reference in the serialized data, not as a
            // path string.
            if (reader.TokenType == JsonToken.String) return Resources.Load((string)reader.Value, objectType);
            reader.Skip();
            return null;
        }
    }
}
