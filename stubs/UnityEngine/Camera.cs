// Stand-in for Unity's Camera (perspective): keeps depth, field of view and background colour, and maps points between world and viewport from its transform, field of view and the screen's aspect; nothing is rendered.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.020f);

        // Half the view's height and width at one unit in front of the camera.
        private void HalfExtents(out float halfHeight, out float halfWidth)
        {
            halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            halfWidth = halfHeight * Screen.width / Screen.height;
        }

        // Viewport x and y run 0..1 across the view; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight, halfWidth;
            HalfExtents(out halfHeight, out halfWidth);
            return new Vector3(
                0.5f + local.x / (2f * halfWidth * local.z),
                0.5f + local.y / (2f * halfHeight * local.z),
                local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight, halfWidth;
            HalfExtents(out halfHeight, out halfWidth);
            Vector3 local = new Vector3(
                (position.x - 0.5f) * 2f * halfWidth * position.z,
                (position.y - 0.5f) * 2f * halfHeight * position.z,
                position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
