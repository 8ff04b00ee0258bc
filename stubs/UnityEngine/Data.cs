// Stand-in for the Unity engine's saved data: PlayerPrefs and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Stub-only: the file the player keeps them in between runs; null (tests) keeps them in memory.
        /// </summary>
        public static string file;

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static void Save()
        {
            // With no file set, prefs last only for the run, and they reach the file only through
            // this call; Unity also writes PlayerPrefs to disk on its own when the application
            // quits.
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        internal static void Load()
        {
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t', 3);
                if (parts.Length < 3) continue;
                if (parts[0] == "i") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[parts[1]] = parts[2];
            }
        }
    }

    /// <summary>
    /// Public and [SerializeField] fields; a UnityEngine.Object inside is written as {"instanceID":n}.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) WriteObject(writer, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument document = JsonDocument.Parse(json)) ReadObject(document.RootElement, objectToOverwrite);
        }

        static bool Writable(Type t)
        {
            Type item = Engine.ElementType(t);
            // Element types are checked recursively, so a list of lists or a jagged array is
            // written and read here, although Unity's serializer skips nested collections like
            // these.
            if (item != null) return Writable(item);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (!typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false));
        }

        static void WriteObject(Utf8JsonWriter writer, object obj)
        {
            writer.WriteStartObject();
            foreach (FieldInfo f in Engine.SerializedFields(obj.GetType()).Where(f => Writable(f.FieldType)))
            {
                writer.WritePropertyName(f.Name);
                WriteValue(writer, f.FieldType, f.GetValue(obj));
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, Type t, object value)
        {
            Type item = Engine.ElementType(t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", (Object)value != null ? ((Object)value).GetInstanceID() : 0);
                writer.WriteEndObject();
            }
            else if (t == typeof(string)) writer.WriteStringValue((string)value ?? "");
            else if (t == typeof(bool)) writer.WriteBooleanValue((bool)value);
            else if (t == typeof(float) || t == typeof(double)) writer.WriteNumberValue(Convert.ToDouble(value));
            else if (t.IsPrimitive || t.IsEnum) writer.WriteNumberValue(Convert.ToInt64(value));
            else if (item != null)
            {
                writer.WriteStartArray();
                if (value != null) foreach (object element in (IEnumerable)value) WriteValue(writer, item, element);
                writer.WriteEndArray();
            }
            else WriteObject(writer, value ?? Activator.CreateInstance(t, true));
        }

        static void ReadObject(JsonElement element, object target)
        {
            JsonElement value;
            foreach (FieldInfo f in Engine.SerializedFields(target.GetType()))
                if (Writable(f.FieldType) && element.TryGetProperty(f.Name, out value))
                    f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target)));
        }

        static object ReadValue(JsonElement element, Type t, object current)
        {
            Type item = Engine.ElementType(t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                Object found = Engine.ObjectByID(element.GetProperty("instanceID").GetInt32());
                return t.IsInstanceOfType(found) ? found : null;
            }
            if (t == typeof(string)) return element.GetString();
            if (t == typeof(bool)) return element.GetBoolean();
            if (t.IsEnum) return Enum.ToObject(t, element.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(element.GetDouble(), t);
            if (item != null)
            {
                List<object> items = element.EnumerateArray().Select(e => ReadValue(e, item, null)).ToList();
                IList list = t.IsArray ? (IList)Array.CreateInstance(item, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                    if (t.IsArray) list[i] = items[i];
                    else list.Add(items[i]);
                return list;
            }
            object target = current ?? Activator.CreateInstance(t, true);
            ReadObject(element, target);
            return target;
        }
    }
}
