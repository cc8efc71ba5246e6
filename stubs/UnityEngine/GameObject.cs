// Stand-in for UnityEngine.GameObject: components, activation, Find, SendMessage, hierarchy cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, dontDestroy;
        bool _active = true;
        /// <summary>
        /// Any string is accepted here, while Unity's tag setter rejects a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted here, while Unity only allows layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] types) : this(name, true)
        {
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            var t = new Transform();
            t.go = this;
            components.Add(t);
            if (register) Host.AddRoot(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (isPrefab || destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent) if (!t.go._active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            bool now = activeInHierarchy;
            if (!was && now) Host.ActivateTree(this);
            else if (was && !now) Host.DeactivateTree(this);
        }

        /// <summary>
        /// An undefined tag simply gives false here, while Unity's CompareTag reports an error for
        /// a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Host.OnAdded(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (!c.destroyed && c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in components) if (!c.destroyed && c is T t) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy && !isPrefab) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform ch in transform.children)
            {
                T found = ch.go.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> l)
        {
            if (!inactive && !g.activeInHierarchy && !g.isPrefab) return;
            l.AddRange(g.GetComponents<T>());
            foreach (Transform ch in g.transform.children) Collect(ch.go, inactive, l);
        }
        /// <summary>
        /// This walks up from this object without checking activity, so it also finds components on
        /// inactive objects, and Collider.attachedRigidbody relies on it. Unity's
        /// GetComponentInParent without includeInactive skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                        received |= Host.CallMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // "A/B/C" 경로: 활성 오브젝트만
        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Host.Roots())
            {
                GameObject g = FindIn(root, parts, rootOnly);
                if (g != null) return g;
            }
            return null;
        }
        static GameObject FindIn(GameObject g, string[] parts, bool rootOnly)
        {
            if (!g.activeInHierarchy) return null;
            if (g.name == parts[parts.Length - 1] && Matches(g.transform, parts) && (!rootOnly || PathDepth(g.transform) == parts.Length))
                return g;
            foreach (Transform ch in g.transform.children.ToArray())
            {
                GameObject f = FindIn(ch.go, parts, rootOnly);
                if (f != null) return f;
            }
            return null;
        }
        static int PathDepth(Transform t) { int n = 0; for (; t != null; t = t.parent) n++; return n; }
        static bool Matches(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.go.name != parts[i]) return false;
            return true;
        }

        #region 복제 (Instantiate)
        internal static GameObject CloneHierarchy(GameObject src, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform))
                    Cloner.CopyFields(c, (Component)pair.Value, map);
            Transform ct = copy.transform;
            if (parent != null)
            {
                ct.SetParentRaw(parent);
                if (worldStays && !pos.HasValue) { ct.position = src.transform.position; ct.rotation = src.transform.rotation; }
            }
            else Host.AddRoot(copy);
            if (pos.HasValue) { ct.position = pos.Value; ct.rotation = rot.Value; }
            if (copy.activeInHierarchy) Host.ActivateTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false);
            g.tag = src.tag; g.layer = src.layer; g._active = src._active;
            map[src] = g;
            Transform st = src.transform, gt = g.transform;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            map[st] = gt;
            for (int i = 1; i < src.components.Count; i++)
            {
                Component sc = src.components[i];
                if (sc.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(sc.GetType(), true);
                cc.go = g;
                if (sc is Behaviour sb) ((Behaviour)cc).CopyEnabled(sb);
                g.components.Add(cc);
                map[sc] = cc;
            }
            foreach (Transform ch in st.children)
            {
                if (ch.go.destroyed) continue;
                GameObject cg = CopyTree(ch.go, map);
                cg.transform.SetParentRaw(gt);
            }
            foreach (Component c in g.components) if (c != gt) Host.Register(c);
            return g;
        }
        #endregion
    }
}
