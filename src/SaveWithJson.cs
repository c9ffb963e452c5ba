using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;

/// <summary>
/// 存档读写. Settings files go through Unity's JsonUtility; save-slot files (the _Code pair) and the
/// story export go through LitJson over the serialized fields (public or [SerializeField]). A
/// ScriptableObject is loaded into a new instance made with ScriptableObject.CreateInstance. Paths
/// are full file paths; the folders must already exist.
/// </summary>
public class SaveWithJson : Singleton<SaveWithJson>
{
    public void SaveToJson<T>(T value, string filePath)
    {
        File.WriteAllText(filePath, JsonUtility.ToJson(value));
    }

    public T LoadFromJsonFile<T>(string filePath)
    {
        string json = File.ReadAllText(filePath);
        if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
        {
            // JsonUtility cannot make ScriptableObjects, only fill them.
            ScriptableObject value = ScriptableObject.CreateInstance(typeof(T));
            JsonUtility.FromJsonOverwrite(json, value);
            return (T)(object)value;
        }
        return JsonUtility.FromJson<T>(json);
    }

    public void SaveToJson_Code(object value, string filePath)
    {
        File.WriteAllText(filePath, FieldsToJson(value));
    }

    public T LoadFromJsonFile_Code<T>(string filePath)
    {
        JsonData data = JsonMapper.ToObject(File.ReadAllText(filePath));
        object value = typeof(ScriptableObject).IsAssignableFrom(typeof(T)) ? ScriptableObject.CreateInstance(typeof(T)) : Activator.CreateInstance(typeof(T));
        foreach (FieldInfo field in SerializedFields(typeof(T)))
        {
            if (data.ContainsKey(field.Name))
            {
                // LitJson reads plain values only inside an array or object, so each field is
                // read as a one-element array of its type.
                string fieldJson = data[field.Name] == null ? "null" : data[field.Name].ToJson();
                Array fieldValue = (Array)JsonMapper.ToObject("[" + fieldJson + "]", field.FieldType.MakeArrayType());
                field.SetValue(value, fieldValue.GetValue(0));
            }
        }
        return (T)value;
    }

    /// <summary>
    /// As SaveToJson_Code, but characters past ASCII are written as themselves instead of \u
    /// escapes, so the text stays readable.
    /// </summary>
    public void SaveToJsonUnicode(object value, string filePath)
    {
        string json = Regex.Replace(FieldsToJson(value), @"(\\+)u([0-9A-Fa-f]{4})", match =>
        {
            // An even run of backslashes is an escaped backslash followed by a plain "u".
            int code = Convert.ToInt32(match.Groups[2].Value, 16);
            if (match.Groups[1].Value.Length % 2 == 0 || code < 0x80)
            {
                return match.Value;
            }
            return match.Groups[1].Value.Substring(1) + (char)code;
        });
        File.WriteAllText(filePath, json);
    }

    private string FieldsToJson(object value)
    {
        JsonWriter writer = new JsonWriter();
        writer.PrettyPrint = true;
        writer.WriteObjectStart();
        foreach (FieldInfo field in SerializedFields(value.GetType()))
        {
            writer.WritePropertyName(field.Name);
            JsonMapper.ToJson(field.GetValue(value), writer);
        }
        writer.WriteObjectEnd();
        return writer.ToString();
    }

    /// <summary>
    /// Unity's rule: instance fields that are public or [SerializeField] and not [NonSerialized],
    /// from the type and its bases below the engine's own classes.
    /// </summary>
    private List<FieldInfo> SerializedFields(Type type)
    {
        List<FieldInfo> fields = new List<FieldInfo>();
        for (Type t = type; t != null && t.Assembly == type.Assembly; t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsNotSerialized && !field.IsInitOnly)
                {
                    fields.Add(field);
                }
            }
        }
        return fields;
    }
}
