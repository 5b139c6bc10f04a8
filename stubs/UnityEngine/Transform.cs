// Stand-in for Unity's Transform and RectTransform: the hierarchy, local and world placement, and UI rectangles.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value, true);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            // A root Transform is left where it is in this stub, whereas Unity reorders root
            // objects within their scene.
            if (m_parent == null) return;
            List<Transform> list = m_parent.children;
            list.Remove(this);
            list.Insert(index < 0 ? 0 : index > list.Count ? list.Count : index, this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == null) p = null;
            if (p == m_parent) return;
            for (Transform t = p; t != null; t = t.m_parent)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                    return;
                }
            }
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            m_parent?.children.Remove(this);
            m_parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (!was && now) EngineHost.Activate(gameObject);
            else if (was && !now) EngineHost.Deactivate(gameObject);
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Transform Find(string n) => Find(this, n.Split('/'), 0);

        static Transform Find(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            foreach (Transform child in t.children)
            {
                if (child.m_destroyed || child.gameObject.m_name != parts[i]) continue;
                Transform found = Find(child, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        public Vector3 localPosition
        {
            get => m_localPosition;
            set => m_localPosition = value;
        }

        public Quaternion localRotation
        {
            get => m_localRotation;
            set => m_localRotation = Quaternion.Normalize(value);
        }

        public Vector3 localScale
        {
            get => m_localScale;
            set => m_localScale = value;
        }

        public Vector3 localEulerAngles
        {
            get => m_localRotation.eulerAngles;
            set => m_localRotation = Quaternion.Euler(value);
        }

        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        /// <summary>
        /// Scales multiply component by component, and rotations are ignored; Unity derives
        /// lossyScale from the world matrix, so under a rotated parent with non-uniform scale the
        /// two give different values.
        /// </summary>
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(m_localRotation) * ((m_parent == null ? p : m_parent.InverseTransformPoint(p)) - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        // Unity turns a Transform into a RectTransform when a UI component or RectTransform is added.
        internal void BecomeRect()
        {
            RectTransform r = new RectTransform();
            r.m_gameObject = m_gameObject;
            r.m_parent = m_parent;
            r.m_localPosition = m_localPosition;
            r.m_localRotation = m_localRotation;
            r.m_localScale = m_localScale;
            r.children.AddRange(children);
            foreach (Transform c in children) c.m_parent = r;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(this)] = r;
            m_gameObject.components[0] = r;
            m_destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }

        Vector2 ParentSize => m_parent is RectTransform pr ? pr.rect.size : new Vector2(Screen.width, Screen.height);

        Vector2 AnchorReference
        {
            get
            {
                Vector2 size = ParentSize;
                Vector2 ppivot = m_parent is RectTransform pr ? pr.pivot : new Vector2(0.5f, 0.5f);
                float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x - ppivot.x;
                float ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y - ppivot.y;
                return new Vector2(ax * size.x, ay * size.y);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 ps = ParentSize;
                float w = ps.x * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = ps.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        public Vector2 anchoredPosition
        {
            get { Vector2 a = AnchorReference; return new Vector2(m_localPosition.x - a.x, m_localPosition.y - a.y); }
            set { Vector2 a = AnchorReference; m_localPosition = new Vector3(a.x + value.x, a.y + value.y, m_localPosition.z); }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Vector2.Scale(d, pivot);
            }
        }
    }
}
