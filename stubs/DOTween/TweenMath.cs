// Stand-in for DOTween's value plugins: how floats, vectors, colours and rotations move between two values.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenMath
    {
        internal static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        internal static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>Euler angles from a towards b, each axis the short way round (RotateMode.Fast).</summary>
        internal static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + ShortDelta(a.x, b.x) * t, a.y + ShortDelta(a.y, b.y) * t, a.z + ShortDelta(a.z, b.z) * t);
        }

        static float ShortDelta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        /// <summary>Spherical interpolation along the shorter arc; t may pass 1.</summary>
        internal static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            double dot = (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;
            double sign = 1;
            if (dot < 0)
            {
                dot = -dot;
                sign = -1;
            }
            double wa, wb;
            if (dot > 0.9995)
            {
                wa = 1 - t;
                wb = t * sign;
            }
            else
            {
                double theta = Math.Acos(dot);
                double sin = Math.Sin(theta);
                wa = Math.Sin((1 - t) * theta) / sin;
                wb = Math.Sin(t * theta) / sin * sign;
            }
            double x = wa * a.x + wb * b.x, y = wa * a.y + wb * b.y, z = wa * a.z + wb * b.z, w = wa * a.w + wb * b.w;
            double len = Math.Sqrt(x * x + y * y + z * z + w * w);
            if (len > 0)
            {
                x /= len; y /= len; z /= len; w /= len;
            }
            return new Quaternion((float)x, (float)y, (float)z, (float)w);
        }

        /// <summary>The rotation whose forward (z) axis points along forward, with world up kept up; fallback if forward is zero.</summary>
        internal static Quaternion LookRotation(Vector3 forward, Quaternion fallback)
        {
            double fx = forward.x, fy = forward.y, fz = forward.z;
            double fl = Math.Sqrt(fx * fx + fy * fy + fz * fz);
            // A zero or near-zero forward returns fallback here, so DOLookAt at the target's own
            // position keeps its start rotation, where Unity's Quaternion.LookRotation logs that
            // the viewing vector is zero and returns identity.
            if (fl < 1e-6)
            {
                return fallback;
            }
            fx /= fl; fy /= fl; fz /= fl;
            // right = up x forward, with up = (0, 1, 0); straight up or down uses world right.
            double rx = fz, ry = 0, rz = -fx;
            double rl = Math.Sqrt(rx * rx + rz * rz);
            if (rl < 1e-6)
            {
                rx = 1; rz = 0;
            }
            else
            {
                rx /= rl; rz /= rl;
            }
            // up = forward x right
            double ux = fy * rz - fz * ry, uy = fz * rx - fx * rz, uz = fx * ry - fy * rx;
            // Rotation matrix with columns right, up, forward, to a quaternion.
            double m00 = rx, m01 = ux, m02 = fx;
            double m10 = ry, m11 = uy, m12 = fy;
            double m20 = rz, m21 = uz, m22 = fz;
            double trace = m00 + m11 + m22;
            double x, y, z, w;
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1) * 2;
                w = 0.25 * s; x = (m21 - m12) / s; y = (m02 - m20) / s; z = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1 + m00 - m11 - m22) * 2;
                w = (m21 - m12) / s; x = 0.25 * s; y = (m01 + m10) / s; z = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1 + m11 - m00 - m22) * 2;
                w = (m02 - m20) / s; x = (m01 + m10) / s; y = 0.25 * s; z = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1 + m22 - m00 - m11) * 2;
                w = (m10 - m01) / s; x = (m02 + m20) / s; y = (m12 + m21) / s; z = 0.25 * s;
            }
            return new Quaternion((float)x, (float)y, (float)z, (float)w);
        }
    }
}
