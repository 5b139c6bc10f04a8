// Stand-in for Unity's Collider: an axis-aligned box in world space (enabled, isTrigger, bounds); Physics reads it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;

        // Every collider made so far, in creation order; Physics drops the destroyed ones.
        internal static readonly List<Collider> all = new List<Collider>();

        public Collider()
        {
            Physics.Hook();
            all.Add(this);
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        // As Unity: a disabled collider or one on an inactive object has empty bounds.
        public Bounds bounds
        {
            get
            {
                if (!Live)
                    return new Bounds(Vector3.zero, Vector3.zero);
                return WorldBox();
            }
        }

        // The box in the collider's own space; BoxCollider gives its center and size.
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        internal bool Live
        {
            get { return this != null && m_Enabled && gameObject.activeInHierarchy; }
        }

        // The world AABB of the local box under the transform's position, rotation and lossyScale.
        internal Bounds WorldBox()
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Quaternion rotation = t.rotation;
            Vector3 position = t.position;
            Vector3 c = LocalCenter;
            Vector3 h = LocalSize * 0.5f;
            Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            Vector3 max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    c.x + ((i & 1) == 0 ? -h.x : h.x),
                    c.y + ((i & 2) == 0 ? -h.y : h.y),
                    c.z + ((i & 4) == 0 ? -h.z : h.z));
                Vector3 world = position + rotation * Vector3.Scale(scale, corner);
                min = new Vector3(Math.Min(min.x, world.x), Math.Min(min.y, world.y), Math.Min(min.z, world.z));
                max = new Vector3(Math.Max(max.x, world.x), Math.Max(max.y, world.y), Math.Max(max.z, world.z));
            }
            Bounds b = new Bounds();
            b.SetMinMax(min, max);
            return b;
        }
    }
}
