// Stand-in for Unity's serialization copy in Instantiate: serialized fields copied, references inside the copied hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly HashSet<Type> core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !core.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, t)) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        // 게임 스크립트는 Unity 규칙(public 또는 [SerializeField]), 엔진 대역 타입은 모든 필드
        static bool Serialized(FieldInfo f, Type owner)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (owner.Assembly == engine) return true;
            if (f.IsInitOnly) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            Type ft = f.FieldType;
            return !typeof(Delegate).IsAssignableFrom(ft) && !ft.IsInterface && !(ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(Dictionary<,>));
        }

        internal static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            object done;
            if (map.TryGetValue(v, out done)) return done;
            if (v is Object) return v;
            Type t = v.GetType();
            if (v is Delegate d) return RemapDelegate(d, map);
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object x in (IList)v) nl.Add(Remap(x, map));
                return nl;
            }
            if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute)) || t.IsDefined(typeof(CompilerGeneratedAttribute)) || t.Assembly == engine)
            {
                // A struct from game code without [Serializable] is copied by value as it stands,
                // whereas Unity leaves such a struct out of serialization.
                if (t.IsValueType && t.Assembly != engine && !t.IsDefined(typeof(SerializableAttribute))) return v;
                object copy = memberwise.Invoke(v, null);
                if (!t.IsValueType) map[v] = copy;
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Remap(f.GetValue(v), map));
                return copy;
            }
            // An object of a class without [Serializable] ends up shared by reference between
            // original and copy here, whereas Unity does not serialize such a class, so the
            // clone's field keeps whatever its own construction gives it.
            return v;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate one in d.GetInvocationList())
            {
                object target = one.Target == null ? null : Remap(one.Target, map);
                Delegate nd = target == one.Target ? one : Delegate.CreateDelegate(one.GetType(), target, one.Method);
                result = Delegate.Combine(result, nd);
            }
            return result;
        }
    }
}
