// Stand-in for UnityEngine.JsonUtility: ToJson, FromJson and FromJsonOverwrite with Unity's rules over
// the fields Instantiator.SerializedFields gives (public or [SerializeField]) whose types Unity
// serializes: primitives, strings, enums as ints, Unity structs, [Serializable] classes and structs
// (nested up to 10 levels; null ones written as defaults), arrays and List<T>, and UnityEngine.Object
// references as {"instanceID": n} (not restored on reading). JsonFields is the field reader and writer,
// shared with the Resources loader, which reads strictly and adds references between assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Compact = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        private static readonly JsonSerializerOptions Pretty = new JsonSerializerOptions(Compact) { WriteIndented = true, IndentSize = 4 };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonFields.WriteObject(obj, 0).ToJsonString(prettyPrint ? Pretty : Compact);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (typeof(MonoBehaviour).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                throw new ArgumentException($"Cannot deserialize JSON to new instances of type '{type.Name}.'");
            }
            object target = Activator.CreateInstance(type, true);
            new JsonFields().Fill(target, Parse(json));
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            new JsonFields().Fill(objectToOverwrite, Parse(json));
        }

        private static JsonObject Parse(string json)
        {
            try
            {
                return JsonNode.Parse(json ?? "", null, JsonFields.ParseOptions) as JsonObject
                       ?? throw new ArgumentException("JSON must represent an object type.");
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    internal class JsonFields
    {
        internal static readonly JsonDocumentOptions ParseOptions = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip,
        };

        private static readonly Dictionary<(Type, bool), List<FieldInfo>> fieldLists = new Dictionary<(Type, bool), List<FieldInfo>>();

        /// <summary>Strict (asset files): every serialized field, names and arrays for values, errors on unknown keys and wrong values.</summary>
        protected virtual bool Strict => false;

        internal static bool IsStandIn(Type type) => type.Assembly == typeof(Object).Assembly;

        /// <summary>The JSON name of a field: an auto-property's backing field goes by the property's name.</summary>
        internal static string JsonName(FieldInfo field)
        {
            // For an auto-property's backing field, Unity writes the key under the full
            // "<Name>k__BackingField" field name. Here both reading and writing use the bare
            // property name, so JSON written by Unity for such fields does not match this stub.
            int end = field.Name.IndexOf(">k__BackingField", StringComparison.Ordinal);
            return field.Name.StartsWith("<") && end > 0 ? field.Name.Substring(1, end - 1) : field.Name;
        }

        protected List<FieldInfo> Fields(Type type)
        {
            if (!fieldLists.TryGetValue((type, Strict), out List<FieldInfo> list))
            {
                list = Instantiator.SerializedFields(type).Where(f => Strict || IsUnitySerializable(f.FieldType)).ToList();
                fieldLists[(type, Strict)] = list;
            }
            return list;
        }

        private static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);

        private static Type ElementType(Type type) => type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];

        internal static bool IsUnitySerializable(Type type)
        {
            if (type.IsArray || IsList(type))
            {
                Type element = ElementType(type);
                return (!type.IsArray || type.GetArrayRank() == 1) && !element.IsArray && !IsList(element) && IsUnitySerializable(element);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                   || type.IsValueType && IsStandIn(type)
                   || !type.IsAbstract && !type.IsInterface && type.IsDefined(typeof(SerializableAttribute), false)
                   && !typeof(Delegate).IsAssignableFrom(type) && !(type.Namespace ?? "").StartsWith("System");
        }

        /// <summary>Sets the target's fields from the object's keys; keys starting with $ belong to the caller.</summary>
        public void Fill(object target, JsonObject json)
        {
            Type type = target.GetType();
            List<FieldInfo> fields = Fields(type);
            foreach (var pair in json)
            {
                if (pair.Key.StartsWith("$"))
                {
                    continue;
                }
                try
                {
                    FieldInfo field = fields.FirstOrDefault(f => JsonName(f) == pair.Key)
                                      ?? (Strict ? fields.FirstOrDefault(f => string.Equals(f.Name, "m_" + pair.Key, StringComparison.OrdinalIgnoreCase) && IsStandIn(f.DeclaringType)) : null);
                    PropertyInfo property = Strict ? StandInProperty(type, pair.Key) : null;
                    if (property != null && (field == null || IsStandIn(field.DeclaringType)))
                    {
                        property.SetValue(target, Read(pair.Value, property.PropertyType, property.CanRead ? property.GetValue(target) : null));
                    }
                    else if (field != null)
                    {
                        field.SetValue(target, Read(pair.Value, field.FieldType, field.GetValue(target)));
                    }
                    else if (Strict)
                    {
                        throw new FormatException($"{type.Name} has no serialized field '{pair.Key}'");
                    }
                }
                catch (Exception e) when (Strict)
                {
                    throw new FormatException($"'{pair.Key}': {e.Message}", e);
                }
                catch (Exception)
                {
                    // Unity skips a value it cannot read and keeps the field as it was.
                }
            }
        }

        /// <summary>A public settable property that a stand-in type declares, such as Behaviour.enabled or a text's "text".</summary>
        private static PropertyInfo StandInProperty(Type type, string name)
            => type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.Name == name && p.CanWrite && p.GetIndexParameters().Length == 0 && IsStandIn(p.DeclaringType));

        /// <summary>A UnityEngine.Object reference; JsonUtility does not restore them.</summary>
        protected virtual object ReadReference(JsonNode node, Type type, object current) => current;

        public object Read(JsonNode node, Type type, object current)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                return ReadReference(node, type, current);
            }
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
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
                if (Strict && node is JsonValue named && named.TryGetValue(out string name))
                {
                    return Enum.Parse(type, name);
                }
                return Enum.ToObject(type, Number(node, typeof(long)));
            }
            if (type.IsPrimitive)
            {
                return Number(node, type);
            }
            if (type.IsArray || IsList(type))
            {
                Type element = ElementType(type);
                JsonArray items = node.AsArray();
                IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object value = Read(items[i], element, null);
                    if (type.IsArray)
                    {
                        list[i] = value;
                    }
                    else
                    {
                        list.Add(value);
                    }
                }
                return list;
            }
            if (Strict && type.IsValueType && node is JsonArray values)
            {
                // A Unity struct written as [x, y, z] or [r, g, b, a]: its fields in order.
                object boxed = current ?? Activator.CreateInstance(type);
                List<FieldInfo> fields = Fields(type);
                for (int i = 0; i < values.Count; i++)
                {
                    fields[i].SetValue(boxed, Read(values[i], fields[i].FieldType, null));
                }
                return boxed;
            }
            if (Strict && type.IsValueType && node is JsonValue)
            {
                MethodInfo fromInt = type.GetMethod("op_Implicit", new[] { typeof(int) });
                if (fromInt != null && fromInt.ReturnType == type)
                {
                    return fromInt.Invoke(null, new[] { Number(node, typeof(int)) });
                }
            }
            if (node is JsonObject obj)
            {
                object target = current ?? Activator.CreateInstance(type, true);
                Fill(target, obj);
                return target;
            }
            throw new FormatException($"cannot read {node.ToJsonString()} as {type.Name}");
        }

        private static object Number(JsonNode node, Type type)
        {
            JsonValue value = node.AsValue();
            if (type != typeof(float) && type != typeof(double) && value.TryGetValue(out long whole))
            {
                return Convert.ChangeType(whole, type);
            }
            return Convert.ChangeType(value.GetValue<double>(), type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static JsonObject WriteObject(object obj, int depth)
        {
            var result = new JsonObject();
            if (depth > 10)
            {
                return result;
            }
            foreach (FieldInfo field in new JsonFields().Fields(obj.GetType()))
            {
                result[JsonName(field)] = Write(field.GetValue(obj), field.FieldType, depth);
            }
            return result;
        }

        private static JsonNode Write(object value, Type type, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                var reference = value as Object;
                return new JsonObject { ["instanceID"] = reference == null ? 0 : reference.GetInstanceID() };
            }
            switch (value)
            {
                case string s:
                    return s;
                case bool b:
                    return b;
                case float f:
                    return f;
                case double d:
                    return d;
            }
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsEnum || type.IsPrimitive)
            {
                return Convert.ToInt64(value);
            }
            if (type.IsArray || IsList(type))
            {
                var items = new JsonArray();
                foreach (object item in (IEnumerable)value ?? new object[0])
                {
                    items.Add(Write(item, ElementType(type), depth));
                }
                return items;
            }
            return WriteObject(value ?? Activator.CreateInstance(type, true), depth + 1);
        }
    }
}
