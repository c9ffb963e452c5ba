// Stand-in for Unity's object cloning (Object.Instantiate): copies a GameObject hierarchy with its
// components and their serialized fields; references inside the clone point at the clone. Also the
// serialization rule shared with JsonUtility and the Resources loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Instantiator
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

        /// <summary>Unity's rule: public or [SerializeField] instance fields, not [NonSerialized], not readonly. Stand-in types keep all their state fields.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (standIn || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
                    {
                        fields.Add(f);
                    }
                }
            }
            fieldCache[type] = fields.ToArray();
            return fieldCache[type];
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace)
        {
            if (original is ScriptableObject so)
            {
                var copy = ScriptableObject.CreateInstance(so.GetType());
                CopyFields(so, copy, new Dictionary<object, object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Only GameObjects, Components and ScriptableObjects clone in this stub; other
                // Objects such as materials throw here, while Unity clones them too.
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>();
            Engine.BeginDefer();
            try
            {
                GameObject clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, map);
                        if (from is Behaviour b)
                        {
                            ((Behaviour)pair.Value).enabled = b.enabled;
                        }
                    }
                }
                Transform t = clone.transform;
                if (parent != null)
                {
                    t.SetParent(parent, false);
                }
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation ?? Quaternion.identity;
                }
                else if (parent != null && worldSpace)
                {
                    // Only the world position is kept here, while Unity's instantiateInWorldSpace
                    // also keeps world rotation and scale.
                    t.position = source.transform.position;
                }
                return original is Component c ? (Object)map[c] : clone;
            }
            finally
            {
                Engine.EndDefer();
            }
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, false)
            {
                layer = source.layer,
                tag = source.tag,
                activeSelfValue = source.activeSelfValue,
            };
            map[source] = go;
            if (source.transform is RectTransform sourceRect)
            {
                go.components[0] = go.transform.ReplaceWithRect();
                var rect = (RectTransform)go.transform;
                rect.sizeDelta = sourceRect.sizeDelta;
                rect.anchorMin = sourceRect.anchorMin;
                rect.anchorMax = sourceRect.anchorMax;
                rect.pivot = sourceRect.pivot;
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                if (c.isDestroyed)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectValue = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            foreach (Component c in go.components.Skip(1))
            {
                Engine.ComponentAdded(c);
            }
            return go;
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CopyValue(item, map));
                    }
                    return listCopy;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsValueType && type.Namespace == "UnityEngine" || !type.IsDefined(typeof(SerializableAttribute), false))
            {
                // A class without [Serializable] is shared with the original here, while Unity
                // does not serialize such a field, so its clone keeps the value its constructor
                // gives.
                return value;
            }
            if (map.TryGetValue(value, out object done))
            {
                return done;
            }
            object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
            map[value] = copy;
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
