// Stand-in for the Unity engine's prefab assets: reads a view's JSON file (format in the README) into
// an asset tree that Instantiate copies. A field left out that holds an engine object is filled with a
// blank child named after the field (art with a blank placeholder, an array or list left empty).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static Dictionary<string, Type> s_types;

        static Type ComponentType(string name)
        {
            if (s_types == null)
            {
                s_types = new Dictionary<string, Type>();
                foreach (Type t in typeof(Object).Assembly.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t)))
                {
                    s_types[t.FullName] = t;
                    if (!s_types.ContainsKey(t.Name)) s_types[t.Name] = t;
                }
            }
            Type type;
            if (!s_types.TryGetValue(name, out type)) throw new InvalidDataException("Unknown component type " + name);
            return type;
        }

        public static GameObject Load(string path, string json)
        {
            List<(Component, JsonElement)> pending = new List<(Component, JsonElement)>();
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
            {
                GameObject root = Build(doc.RootElement, null, pending, true);
                foreach ((Component c, JsonElement fields) in pending) Assign(c, fields, root);
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> pending, bool isRoot)
        {
            JsonElement v;
            if (e.TryGetProperty("use", out v))
            {
                using (JsonDocument sub = JsonDocument.Parse(File.ReadAllText(Path.Combine(Resources.Folder, "UIPrefabs", v.GetString() + ".json"))))
                {
                    int count = e.TryGetProperty("count", out v) ? v.GetInt32() : 1;
                    GameObject last = null;
                    for (int i = 0; i < count; i++)
                    {
                        List<(Component, JsonElement)> own = new List<(Component, JsonElement)>();
                        last = Build(sub.RootElement.Clone(), parent, own, false);
                        foreach ((Component c, JsonElement fields) in own) Assign(c, fields, last);
                        if (e.TryGetProperty("name", out v)) last.name = v.GetString() + (count > 1 ? i.ToString() : "");
                        if (e.TryGetProperty("active", out v)) last.SetActive(v.GetBoolean());
                        if (e.TryGetProperty("pos", out v)) last.transform.localPosition = Vec(v);
                    }
                    return last;
                }
            }
            GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", true);
            RectTransform rt = (RectTransform)go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            if (isRoot) { rt.anchorMin = Vector2.zero; rt.anchorMax = Vector2.one; rt.sizeDelta = Vector2.zero; }
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("active", out v)) go.SetActive(v.GetBoolean());
            if (e.TryGetProperty("pos", out v)) rt.localPosition = Vec(v);
            if (e.TryGetProperty("size", out v)) rt.sizeDelta = Vec(v);
            if (e.TryGetProperty("stretch", out v) && v.GetBoolean()) { rt.anchorMin = Vector2.zero; rt.anchorMax = Vector2.one; rt.sizeDelta = Vector2.zero; }
            if (e.TryGetProperty("c", out v))
                foreach (JsonProperty p in v.EnumerateObject())
                {
                    Component c = go.AddRaw((Component)Activator.CreateInstance(ComponentType(p.Name), true));
                    pending.Add((c, p.Value.Clone()));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform, pending, false);
            return go;
        }

        static Vector3 Vec(JsonElement e)
        {
            float[] f = e.EnumerateArray().Select(x => x.GetSingle()).ToArray();
            return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
        }

        static void Assign(Component c, JsonElement fields, GameObject root)
        {
            Dictionary<string, JsonElement> given = fields.ValueKind == JsonValueKind.Object
                ? fields.EnumerateObject().ToDictionary(p => p.Name, p => p.Value) : new Dictionary<string, JsonElement>();
            foreach (FieldInfo f in Cloner.Fields(c.GetType()))
            {
                JsonElement value;
                if (given.TryGetValue(f.Name, out value)) f.SetValue(c, Convert(value, f.FieldType, root, f.GetValue(c)));
                else if (f.GetValue(c) == null) f.SetValue(c, Blank(f, c));
            }
        }

        /// <summary>The placeholder of a field left out: a blank child for a part of a view, a blank asset for art.</summary>
        static object Blank(FieldInfo f, Component owner)
        {
            Type t = f.FieldType;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(IList).IsAssignableFrom(t)) return Activator.CreateInstance(t);
            if (t == typeof(Material) || t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Texture2D))
            {
                Object art = (Object)Activator.CreateInstance(t == typeof(Texture) ? typeof(Texture2D) : t, true);
                art.name = f.Name;
                return art;
            }
            bool part = t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform)
                || typeof(Component).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && !t.IsAbstract;
            if (!part) return null;
            GameObject go = new GameObject(f.Name, true);
            go.transform.SetParent(owner.transform, false);
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
            return go.AddRaw((Component)Activator.CreateInstance(t, true));
        }

        static object Convert(JsonElement v, Type t, GameObject root, object current)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t == typeof(Vector2)) return (Vector2)Vec(v);
            if (t == typeof(Vector3)) return Vec(v);
            if (t == typeof(Color)) { float[] f = v.EnumerateArray().Select(x => x.GetSingle()).ToArray(); return new Color(f[0], f[1], f[2], f[3]); }
            if (t.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], t.GetElementType(), root, null), i);
                return a;
            }
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                UnityEventBase ev = (UnityEventBase)(current ?? Activator.CreateInstance(t));
                foreach (JsonElement call in v.EnumerateArray())
                {
                    string[] parts = call.GetString().Split(':');
                    ev.persistentCalls.Add(new PersistentCall { target = (Object)Reference(parts[0], ComponentType(parts[1]), root), methodName = parts[2] });
                }
                return ev;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in v.EnumerateArray()) l.Add(Convert(item, t.GetGenericArguments()[0], root, null));
                return l;
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, root);
            throw new InvalidDataException("Cannot read a " + t.Name + " from " + v);
        }

        /// <summary>"@a/b" is the object at that path under the root ("@" the root); "prefab:X" the view file UIPrefabs/X.</summary>
        static object Reference(string text, Type t, GameObject root)
        {
            GameObject go;
            if (text.StartsWith("prefab:")) go = Resources.Load<GameObject>("UIPrefabs/" + text.Substring(7));
            else
            {
                Transform tr = text == "@" ? root.transform : root.transform.Find(text.Substring(1));
                if (tr == null) throw new InvalidDataException("No object at " + text + " in " + root.name);
                go = tr.gameObject;
            }
            if (t == typeof(GameObject) || t == typeof(Object)) return go;
            Component c = go.GetComponent(t);
            if (c == null) throw new InvalidDataException("No " + t.Name + " on " + text + " in " + root.name);
            return c;
        }
    }
}
