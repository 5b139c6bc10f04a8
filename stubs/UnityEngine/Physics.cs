// Stand-in for Unity's Physics: raycasts against the colliders' world boxes, and trigger messages for overlapping boxes each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Pairs of colliders that overlapped, with at least one trigger, on the last frame.
        private static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

        static Physics()
        {
            EngineHost.BeforeUpdate += UpdateTriggers;
            EngineHost.OnReset += () =>
            {
                Collider.all.Clear();
                touching.Clear();
            };
        }

        // Runs the static constructor, so the frame hooks are in place once a collider exists.
        internal static void Hook()
        {
        }

        // The nearest hit among enabled colliders of active objects whose layer is in the mask; triggers are hit
        // (Unity's default), a box that holds the ray's origin is not.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            Prune();
            foreach (Collider c in Collider.all)
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Bounds b = c.WorldBox();
                float distance;
                if (!Enter(ray.origin, ray.direction, b.min, b.max, out distance) || distance > maxDistance)
                    continue;
                if (found && distance >= hitInfo.m_Distance)
                    continue;
                found = true;
                hitInfo.m_Distance = distance;
                hitInfo.m_Point = ray.origin + ray.direction * distance;
                hitInfo.m_Collider = c;
            }
            return found;
        }

        // Slab test: how far along the ray it enters the box.
        private static bool Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float distance)
        {
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            distance = 0;
            float tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    axis = i;
                }
                if (t2 < tExit)
                    tExit = t2;
            }
            if (axis < 0 || tEnter < 0 || tEnter > tExit)
                return false;
            distance = tEnter;
            return true;
        }

        private static void Prune()
        {
            Collider.all.RemoveAll(c => c == null);
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x
                && amin.y < bmax.y && bmin.y < amax.y
                && amin.z < bmax.z && bmin.z < amax.z;
        }

        // Each frame: OnTriggerEnter on the first frame two boxes overlap (one of them a trigger), OnTriggerStay
        // while they do, OnTriggerExit once they don't or one side is disabled, inactive or destroyed.
        private static void UpdateTriggers()
        {
            Prune();
            List<Collider> live = Collider.all.FindAll(c => c.Live);
            List<Bounds> boxes = live.ConvertAll(c => c.WorldBox());
            List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }

            List<KeyValuePair<Collider, Collider>> before = touching;
            touching = now;
            foreach (var pair in before)
            {
                if (!Holds(now, pair))
                    Send("OnTriggerExit", pair.Key, pair.Value);
            }
            foreach (var pair in now)
                Send(Holds(before, pair) ? "OnTriggerStay" : "OnTriggerEnter", pair.Key, pair.Value);
        }

        // By reference: a destroyed collider compares equal to null, and so to other destroyed ones.
        private static bool Holds(List<KeyValuePair<Collider, Collider>> pairs, KeyValuePair<Collider, Collider> pair)
        {
            return pairs.Exists(p => ReferenceEquals(p.Key, pair.Key) && ReferenceEquals(p.Value, pair.Value));
        }

        private static void Send(string message, Collider a, Collider b)
        {
            Deliver(message, a, b);
            Deliver(message, b, a);
        }

        // To every MonoBehaviour of the receiving object, disabled ones too (SendMessage, as Unity does for triggers).
        private static void Deliver(string message, Collider receiver, Collider other)
        {
            if (receiver != null)
                receiver.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }
}
