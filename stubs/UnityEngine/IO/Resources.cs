// Stand-in for UnityEngine.Resources: Load reads the folder Resources/ next to the running program
// (src/Resources is copied there). Each path is loaded once and cached until Engine.Reset, as Unity
// returns the same object. A missing path gives null. Files, for a path P:
// - P.json whose root has "$type": a ScriptableObject asset named after the file:
//     {"$type": "InputScriptableObject", "JumpKey": ["Space", "None", 0], "Joystick_JumpKey": "South"}
// - P.json whose root has "$prefab": a prefab; its GameObjects are assets (not in the scene, no
//   messages) until Instantiate copies them:
//     {"$prefab": {"name": "Setting", "active": true, "layer": 5, "tag": "Untagged",
//       "position": [0, 0, 0], "rotation": [0, 0, 0], "scale": [1, 1, 1],
//       "rect": {"sizeDelta": [800, 600]},            (or true: a RectTransform)
//       "components": [{"$type": "SettingScript", "enabled": true, "someField": 1}],
//       "children": [{"name": "Panel", "components": [...], "children": [...]}]}}
// - any other P.json, P.txt or P.bytes: a TextAsset with the file's text.
// Field values: numbers, strings, bools; enums by name or number (KeyCode "Space" or 32); arrays and
// lists; [Serializable] classes and Unity structs as objects ({"x": 1, "y": 2}) or arrays ([1, 2]);
// UnityEngine.Object references:
//   {"$ref": "Child/Path", "$component": "Image"}  inside the same prefab ("" the root; without
//       $component the GameObject, or the first component of the field's type on it)
//   {"$asset": "Scriptable/SoundScriptableObject"}   another Resources asset (loaded and cached)
//   {"$blank": "name", "length": 1.5}  a new named placeholder of the field's type (missing art:
//       Sprite, AudioClip, AnimationClip, RuntimeAnimatorController, Material, Texture2D); other keys
//       set its fields ("length" also finds a stand-in's m_Length).
// Keys name serialized fields (public or [SerializeField]; any field or public settable property of
// a stand-in type, such as "text" or "color"); an unknown key or an unreadable value is an error
// naming the file and the key. Type names: full or short, from Assembly-CSharp first, then the stubs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static Resources()
        {
            Engine.Resetting += cache.Clear;
        }

        /// <summary>The folder read; next to the running program unless a test points it elsewhere.</summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            Object asset = LoadPath(path);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return go.GetComponent(systemTypeInstance);
            }
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        private static Object LoadPath(string path)
        {
            if (cache.TryGetValue(path, out Object cached))
            {
                return cached;
            }
            string file = new[] { ".json", ".txt", ".bytes" }.Select(ext => Path.Combine(Folder, path + ext)).FirstOrDefault(File.Exists);
            if (file == null)
            {
                return null;
            }
            string text = File.ReadAllText(file);
            JsonObject root = null;
            if (file.EndsWith(".json"))
            {
                try
                {
                    root = JsonNode.Parse(text, null, JsonFields.ParseOptions) as JsonObject;
                }
                catch (JsonException)
                {
                }
            }
            if (root == null || !root.ContainsKey("$type") && !root.ContainsKey("$prefab"))
            {
                return cache[path] = new TextAsset(text) { name = Path.GetFileName(path) };
            }
            try
            {
                return new AssetReader().Read(path, root);
            }
            catch (Exception e)
            {
                cache.Remove(path);
                throw new InvalidDataException($"Resources/{path}.json: {e.Message}", e);
            }
        }

        /// <summary>A type by full or short name: Assembly-CSharp first, then the stubs, then any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found))
            {
                return found;
            }
            var assemblies = new List<Assembly>();
            try
            {
                assemblies.Add(Assembly.Load("Assembly-CSharp"));
            }
            catch (IOException)
            {
            }
            assemblies.Add(typeof(Object).Assembly);
            string[] framework = { "System", "Microsoft", "netstandard", "mscorlib" };
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies().Except(assemblies)
                .Where(a => !a.IsDynamic && !framework.Any(a.GetName().Name.StartsWith)));
            found = assemblies.Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                    ?? assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name)
                    ?? throw new FormatException($"unknown type '{name}'");
            return types[name] = found;
        }

        internal static void Cache(string path, Object asset) => cache[path] = asset;

        private sealed class AssetReader : JsonFields
        {
            private readonly List<(Component component, JsonObject json)> pending = new List<(Component, JsonObject)>();
            private GameObject prefab;

            protected override bool Strict => true;

            public Object Read(string path, JsonObject root)
            {
                string name = Path.GetFileName(path);
                if (root["$prefab"] is JsonObject node)
                {
                    bool wasCreatingAsset = Engine.CreatingAsset;
                    Engine.CreatingAsset = true;
                    try
                    {
                        prefab = Build(node, null, name);
                    }
                    finally
                    {
                        Engine.CreatingAsset = wasCreatingAsset;
                    }
                    Cache(path, prefab);
                    foreach (var (component, json) in pending)
                    {
                        try
                        {
                            Fill(component, json);
                        }
                        catch (Exception e)
                        {
                            throw new FormatException($"{Where(component.transform)} {component.GetType().Name}: {e.Message}", e);
                        }
                    }
                    return prefab;
                }
                Type type = FindType(root["$type"].GetValue<string>());
                if (!typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    throw new FormatException($"{type.Name} is not a ScriptableObject");
                }
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                asset.name = name;
                Cache(path, asset);
                Fill(asset, root);
                return asset;
            }

            private static string Where(Transform t) => t.parent == null ? "(root)" : t.parent.parent == null ? t.name : Where(t.parent) + "/" + t.name;

            private GameObject Build(JsonObject node, Transform parent, string defaultName)
            {
                var go = new GameObject(node["name"]?.GetValue<string>() ?? defaultName);
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
                foreach (var pair in node)
                {
                    switch (pair.Key)
                    {
                        case "name":
                        case "components":
                        case "children":
                            break;
                        case "active":
                            go.SetActive(pair.Value.GetValue<bool>());
                            break;
                        case "layer":
                            go.layer = pair.Value.GetValue<int>();
                            break;
                        case "tag":
                            go.tag = pair.Value.GetValue<string>();
                            break;
                        case "rect":
                            go.AddComponent(typeof(RectTransform));
                            if (pair.Value is JsonObject rect)
                            {
                                Fill(go.transform, rect);
                            }
                            break;
                        case "position":
                            go.transform.localPosition = (Vector3)Read(pair.Value, typeof(Vector3), null);
                            break;
                        case "rotation":
                            go.transform.localEulerAngles = (Vector3)Read(pair.Value, typeof(Vector3), null);
                            break;
                        case "scale":
                            go.transform.localScale = (Vector3)Read(pair.Value, typeof(Vector3), null);
                            break;
                        default:
                            throw new FormatException($"{go.name}: unknown key '{pair.Key}'");
                    }
                }
                var claimed = new HashSet<Component>();
                foreach (JsonNode entry in node["components"]?.AsArray() ?? new JsonArray())
                {
                    Type type = FindType(entry["$type"]?.GetValue<string>() ?? throw new FormatException($"{go.name}: a component without $type"));
                    if (!typeof(Component).IsAssignableFrom(type) || typeof(Transform).IsAssignableFrom(type))
                    {
                        throw new FormatException($"{go.name}: {type.Name} is not a component to add");
                    }
                    // A component that [RequireComponent] already added is the one the entry sets.
                    Component component = go.GetComponents(type).FirstOrDefault(c => c.GetType() == type && !claimed.Contains(c))
                                          ?? go.AddComponent(type);
                    claimed.Add(component);
                    pending.Add((component, entry.AsObject()));
                }
                foreach (JsonNode child in node["children"]?.AsArray() ?? new JsonArray())
                {
                    Build(child.AsObject(), go.transform, "GameObject");
                }
                return go;
            }

            protected override object ReadReference(JsonNode node, Type type, object current)
            {
                if (node == null)
                {
                    return null;
                }
                JsonObject reference = node as JsonObject ?? throw new FormatException($"a {type.Name} is written as {{\"$ref\": ...}}, {{\"$asset\": ...}} or {{\"$blank\": ...}}");
                if (reference["$asset"] is JsonNode assetPath)
                {
                    string path = assetPath.GetValue<string>();
                    path = path.StartsWith("Resources/") ? path.Substring("Resources/".Length) : path;
                    return Load(path, type) ?? throw new FormatException($"no {type.Name} at Resources/{path}");
                }
                if (reference["$blank"] is JsonNode blankName)
                {
                    if (type.IsAbstract || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
                    {
                        throw new FormatException($"no blank {type.Name}");
                    }
                    // The constructor with the fewest parameters, given their defaults (Texture2D(0, 0)).
                    ConstructorInfo constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                        .OrderBy(c => c.GetParameters().Length).First();
                    var blank = (Object)constructor.Invoke(constructor.GetParameters()
                        .Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
                    blank.name = blankName.GetValue<string>();
                    Fill(blank, reference);
                    return blank;
                }
                if (reference["$ref"] is JsonNode refPath)
                {
                    if (prefab == null)
                    {
                        throw new FormatException("$ref is for references inside a prefab");
                    }
                    string path = refPath.GetValue<string>();
                    Transform target = path == "" ? prefab.transform : prefab.transform.Find(path)
                                       ?? throw new FormatException($"no object '{path}' in the prefab");
                    Type wanted = reference["$component"] is JsonNode componentName ? FindType(componentName.GetValue<string>()) : type;
                    Object found = wanted == typeof(GameObject) || wanted == typeof(Object) ? target.gameObject
                        : wanted == typeof(Transform) ? target : target.GetComponent(wanted);
                    if (found == null || !type.IsInstanceOfType(found))
                    {
                        throw new FormatException($"no {wanted.Name} on '{path}' for a {type.Name} field");
                    }
                    return found;
                }
                throw new FormatException($"a {type.Name} is written as {{\"$ref\": ...}}, {{\"$asset\": ...}} or {{\"$blank\": ...}}");
            }
        }
    }
}
