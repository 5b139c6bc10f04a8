// Stand-in for Unity's serializer, as far as objects need it: which fields are serialized, the empty values Unity gives them, and the deep copy Instantiate makes.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialized
    {
        static readonly ConcurrentDictionary<Type, FieldInfo[]> fieldCache = new ConcurrentDictionary<Type, FieldInfo[]>();

        // Public or [SerializeField] instance fields of a serializable type, from the class and its bases.
        internal static FieldInfo[] Fields(Type type) => fieldCache.GetOrAdd(type, t =>
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type c = t; c != null && c != typeof(object) && c != typeof(Object); c = c.BaseType)
            {
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (IsSerializable(f.FieldType)) list.Add(f);
                }
            }
            return list.ToArray();
        });

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Unity does not serialize jagged arrays or lists nested in lists or arrays. This
            // check accepts them, because it only asks whether the element type is serializable.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.IsDefined(typeof(SerializableAttribute), false);
            return IsPlainClass(t);
        }

        static bool IsPlainClass(Type t) => t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

        // Unity never leaves a serialized string, list, array or plain class null.
        internal static void FillNulls(object target) => FillNulls(target, 0);

        static void FillNulls(object target, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                object v = EmptyValue(f.FieldType, depth);
                if (v != null) f.SetValue(target, v);
            }
        }

        static object EmptyValue(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            // Nested plain classes stop being filled at depth 7 here, while Unity's serializer
            // allows 10 levels of nesting.
            if (depth < 7 && IsPlainClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(t);
                FillNulls(o, depth + 1);
                return o;
            }
            return null;
        }

        // Copies the serialized fields of one object onto another; objects found in map are replaced by their clones.
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            if (v is string || type.IsPrimitive || type.IsEnum) return v;
            if (v is Array a)
            {
                Type et = a.GetType().GetElementType();
                Array copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), et, map, depth), i);
                return copy;
            }
            if (v is IList list && type.IsGenericType)
            {
                Type et = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, et, map, depth));
                return copy;
            }
            if (type.IsValueType || depth >= 7) return v;
            // The copy uses the value's runtime type, so a derived instance held in a base-typed
            // field stays derived. Unity's serializer would rebuild it as the declared field type.
            object c = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(c, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
            return c;
        }
    }
}
