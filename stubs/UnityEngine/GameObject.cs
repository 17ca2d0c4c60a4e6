// Stand-in for the Unity engine (GameObject, Transform, RectTransform): objects, components and hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset, keepOnLoad;
        [NonSerialized] bool _active = true;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            AddRaw(asset ? new RectTransform() : new Transform());
            if (!asset) Player.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return !destroyed && _active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal Component AddRaw(Component c)
        {
            c._go = this;
            if (c is Transform t && components.Count > 0)
            {
                Transform old = transform;
                t.CopyFrom(old);
                components[0] = t;
                old.destroyed = true;
            }
            else components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            Component c = AddRaw((Component)Activator.CreateInstance(type, true));
            if (c is Behaviour b) Player.Attach(b);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in SelfAndDescendants()) if (g.activeInHierarchy || g == this) { T c = g.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>()
        {
            return SelfAndDescendants().Where(g => g.activeInHierarchy || g.isAsset).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.SelfAndDescendants()) yield return g;
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            foreach (GameObject g in SelfAndDescendants().ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Player.Refresh(b);
        }

        public void SendMessage(string method, object value = null)
        {
            bool found = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) found |= Messages.Send(mb, method, value);
            if (!found) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Player.Objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal virtual void CopyFrom(Transform o)
        {
            _parent = o._parent; children = o.children; localPosition = o.localPosition; localScale = o.localScale; localRotation = o.localRotation;
            foreach (Transform c in children) c._parent = this;
            if (_parent != null) _parent.children[_parent.children.IndexOf(o)] = this;
        }

        public override Transform transform { get { return this; } }
        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            // Only the world position is kept here; Unity's SetParent with worldPositionStays also
            // keeps world rotation and scale, which this stub leaves as they were locally.
            if (worldPositionStays) position = world;
            if (wasActive != gameObject.activeInHierarchy)
                foreach (GameObject g in gameObject.SelfAndDescendants().ToList())
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Player.Refresh(b);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public virtual Vector3 position
        {
            // World position is the parent's position plus localPosition, so parent rotation and
            // scale are ignored, unlike Unity, which applies them.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Adds the Euler angles component by component instead of composing the rotations as Unity
        /// does.
        /// </summary>
        public void Rotate(Vector3 euler) { localRotation = Quaternion.Euler(localRotation.eulerAngles + euler); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis * angle); }
    }

    /// <summary>A UI transform; rect is worked out from the anchors, sizeDelta and the parent's rect.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        internal override void CopyFrom(Transform o)
        {
            base.CopyFrom(o);
            if (o is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }

        public Vector2 anchoredPosition
        {
            // Simply the x and y of localPosition, whereas Unity measures anchoredPosition from
            // the anchors' reference point rather than from the parent's pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        Vector2 ParentSize { get { return _parent is RectTransform p ? p.rect.size : Vector2.zero; } }
        public Rect rect
        {
            get
            {
                Vector2 ps = ParentSize;
                Vector2 size = new Vector2(ps.x * (anchorMax.x - anchorMin.x) + sizeDelta.x, ps.y * (anchorMax.y - anchorMin.y) + sizeDelta.y);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }
    }
}
