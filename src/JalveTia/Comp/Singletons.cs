/*
 * Keeps one component per name in a static dictionary. Get creates a new GameObject carrying that
 * component on first request, or after the previous one is gone. Destroy and Clear remove entries
 * and destroy their GameObjects immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace JalveTia.Comp
{
    public static class Singletons
    {
        static Dictionary<String, BaseBehavior> m_singletons = new Dictionary<String, BaseBehavior>();

        public static T Get<T>(string name) where T : BaseBehavior
        {
            BaseBehavior singleton = null;
            m_singletons.TryGetValue(name, out singleton);
            // Unity's equality check treats a destroyed component as null, so an entry destroyed
            // elsewhere is replaced here.
            if (singleton == null)
            {
                singleton = new GameObject(name).AddComponent<T>();
                m_singletons[name] = singleton;
            }
            // If the component stored under this name is not a T, the cast returns null rather
            // than creating a new one.
            return singleton as T;
        }

        public static void Destroy(string name)
        {
            BaseBehavior singleton = null;
            m_singletons.TryGetValue(name, out singleton);
            if (singleton != null)
            {
                m_singletons.Remove(name);
                MonoBehaviour.DestroyImmediate(singleton.gameObject);
            }
        }

        public static void Clear()
        {
            // Keys are copied first because Destroy removes entries, and removing entries while
            // enumerating the dictionary would throw.
            List<String> keys = new List<string>();
            foreach (var key in m_singletons.Keys)
            {
                keys.Add(key);
            }
            foreach (var key in keys)
            {
                Destroy(key);
            }
        }
    }
}
