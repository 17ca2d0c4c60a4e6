// Stand-in for the Unity engine's Instantiate: a deep copy of an object tree whose serialized fields
// (public or [SerializeField]) are copied, with references inside the tree pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (s_fields.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType)) list.Add(f);
            return s_fields[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        public static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            // The root copy keeps the original's name, where Unity's Instantiate appends "(Clone)"
            // to it; child objects keep their names in both.
            GameObject copy = Make(original, null, map, made);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component)
                    foreach (FieldInfo f in Fields(pair.Key.GetType())) f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), f.FieldType, map));
            foreach (GameObject go in made)
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Player.Attach(b);
            return copy;
        }

        static GameObject Make(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            if (!src.activeSelf) go.SetActive(false);
            if (src.transform is RectTransform) go.AddRaw(new RectTransform());
            if (parent != null) go.transform.SetParent(parent, false);
            map[src] = go;
            map[src.transform] = go.transform;
            made.Add(go);
            foreach (Component c in src.components.Skip(1)) map[c] = go.AddRaw((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in src.transform.children) Make(child.gameObject, go.transform, map, made);
            return go;
        }

        internal static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (value is string || type.IsPrimitive || type.IsEnum) return value;
            if (value is Array arr)
            {
                Array a = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) a.SetValue(Copy(arr.GetValue(i), type.GetElementType(), map), i);
                return a;
            }
            if (value is IList list)
            {
                IList l = (IList)Activator.CreateInstance(type);
                foreach (object item in list) l.Add(Copy(item, type.GetGenericArguments()[0], map));
                return l;
            }
            object copy = value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true);
            foreach (FieldInfo f in Fields(value.GetType())) f.SetValue(copy, Copy(f.GetValue(value), f.FieldType, map));
            return copy;
        }
    }
}
