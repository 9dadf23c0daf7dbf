// Stand-in for Unity's value types and helpers (Vector2, Vector3, Vector2Int, Color, Mathf,
// Random), the serialization attributes, PlayerPrefs (a JSON file) and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 down => new Vector2(0f, -1f);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    [Serializable]
    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0f, 0f, 0f);

        public static Color white => new Color(1f, 1f, 1f);
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);

        public static int Min(int a, int b) => Math.Min(a, b);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float Log10(float f) => (float)Math.Log10(f);

        /// <summary>
        /// Halves round to the even neighbour, so 2.5 gives 2.
        /// </summary>
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>
        /// The int overload excludes max.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// The float overload includes max.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute()
        {
        }

        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }

    /// <summary>
    /// String keys kept in a JSON file: PLAYERPREFS_PATH, else playerprefs.json in the working
    /// directory; read at first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string path && path.Length > 0 ? path : "playerprefs.json";

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(Path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path))
                        : new Dictionary<string, string>();
                }

                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteKey(string key) => Values.Remove(key);

        public static void Save() => File.WriteAllText(Path, JsonSerializer.Serialize(Values));

        internal static void Unload() => values = null;
    }

    /// <summary>
    /// Public and [SerializeField] fields of [Serializable] classes, lists and nested classes;
    /// enums as numbers; object references are left out.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => obj == null ? "" : Write(obj).ToJsonString();

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default;
            }

            JsonNode node;
            try
            {
                node = JsonNode.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }

            return node is JsonObject jsonObject ? (T)Read(jsonObject, typeof(T)) : default;
        }

        private static JsonNode Write(object value)
        {
            switch (value)
            {
                case null:
                // An object reference becomes JSON null here, whereas Unity's JsonUtility writes
                // such a field as its instance ID.
                case Object _:
                    return null;
                case string s:
                    return JsonValue.Create(s);
                case bool b:
                    return JsonValue.Create(b);
                case Enum e:
                    return JsonValue.Create(Convert.ToInt64(e));
                case float f:
                    return JsonValue.Create(f);
                case IList list:
                    return new JsonArray(list.Cast<object>().Select(Write).ToArray());
            }

            if (value.GetType().IsPrimitive)
            {
                return JsonValue.Create(Convert.ToDouble(value));
            }

            var result = new JsonObject();
            foreach (FieldInfo field in Serialization.Fields(value.GetType()).Where(f => Serialization.IsSerializable(f.FieldType) && !typeof(Object).IsAssignableFrom(f.FieldType)))
            {
                // A null string or class field is written as JSON null here, where Unity writes an
                // empty string or an object of default fields.
                result[field.Name] = Write(field.GetValue(value));
            }

            return result;
        }

        private static object Read(JsonNode node, Type type)
        {
            if (node == null)
            {
                return null;
            }

            if (type == typeof(string))
            {
                return node.GetValue<string>();
            }

            if (type == typeof(bool))
            {
                return node.GetValue<bool>();
            }

            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<long>());
            }

            if (type.IsPrimitive)
            {
                return Convert.ChangeType(node.GetValue<double>(), type);
            }

            // Only List<T> is read back. An array type falls through to the object case below,
            // where creating an instance of it throws, whereas Unity reads arrays.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node.AsArray())
                {
                    list.Add(Read(item, type.GetGenericArguments()[0]));
                }

                return list;
            }

            object result = Activator.CreateInstance(type, true);
            JsonObject jsonObject = node.AsObject();
            foreach (FieldInfo field in Serialization.Fields(type))
            {
                if (jsonObject.TryGetPropertyValue(field.Name, out JsonNode value) && value != null)
                {
                    field.SetValue(result, Read(value, field.FieldType));
                }
            }

            return result;
        }
    }
}
