// Stand-in for Unity's Instantiate: clones a hierarchy, makes new component instances, copies their serialized fields with references inside the hierarchy remapped to the clones.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Clone
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (parent == null) parent = null;
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Serialized.CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Shell(source, map);
            root.m_name = source.m_name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component from)) continue;
                Component to = (Component)pair.Value;
                Serialized.CopyFields(from, to, map);
                if (from is Transform ft)
                {
                    Transform tt = (Transform)to;
                    tt.m_localPosition = ft.m_localPosition;
                    tt.m_localRotation = ft.m_localRotation;
                    tt.m_localScale = ft.m_localScale;
                }
                if (from is Behaviour fb) ((Behaviour)to).m_enabled = fb.m_enabled;
                Serialized.FillNulls(to);
            }
            Transform rt = root.transform, st = source.transform;
            if (parent != null)
            {
                rt.m_parent = parent;
                parent.children.Add(rt);
            }
            if (parent == null || worldPositionStays)
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            if (root.activeInHierarchy) EngineHost.Activate(root);
            return map[original];
        }

        // Builds the clone's objects and blank components (constructors and field initialisers run), recording original -> clone.
        static GameObject Shell(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.m_name);
            go.m_active = source.m_active;
            go.tag = source.tag;
            go.layer = source.layer;
            if (source.transform is RectTransform) go.transform.BecomeRect();
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c.m_destroyed) continue;
                if (c is Transform)
                {
                    map[c] = go.transform;
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.m_destroyed) continue;
                GameObject cc = Shell(child.gameObject, map);
                cc.transform.m_parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }
    }
}
