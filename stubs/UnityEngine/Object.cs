// Stand-in for UnityEngine.Object: identity, destroyed-equals-null, Instantiate with reference remapping, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        int id = nextId++;
        internal bool destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Host.ScheduleDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Passing a child here marks its whole root hierarchy, while Unity's DontDestroyOnLoad
            // only works on root GameObjects.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only MonoBehaviours are searched here, so a type like Collider, Rigidbody or
            // Transform gives null. Unity's FindObjectOfType also finds those components.
            foreach (MonoBehaviour b in Host.Behaviours())
                if (b is T t && b.gameObject.activeInHierarchy) return t;
            return null;
        }

        // 복사본: GameObject는 계층째, Material/Texture 등은 얕은 복사
        internal virtual Object CloneObject() { var o = (Object)MemberwiseClone(); o.destroyed = false; o.id = nextId++; return o; }

        public static T Instantiate<T>(T original) where T : Object { return (T)CloneFor(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)CloneFor(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)CloneFor(original, parent, instantiateInWorldSpace, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)CloneFor(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)CloneFor(original, parent, true, position, rotation); }

        static Object CloneFor(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original.CloneObject();
            GameObject copy = GameObject.CloneHierarchy(srcGo, parent, worldStays, pos, rot);
            if (original is GameObject) return copy;
            int idx = srcGo.components.IndexOf((Component)original);
            return copy.components[idx];
        }
    }
}
