// Stand-in for Unity's Input: the mouse and touches the host sets; button down/up come from the held state's change between frames.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static bool held;
        private static bool heldBefore;
        private static bool down;
        private static bool up;
        private static Vector3 position;
        private static Touch[] touches = new Touch[0];
        private static int frame = -1;

        static Input()
        {
            EngineHost.BeforeUpdate += Sync;
            EngineHost.OnReset += () =>
            {
                held = heldBefore = down = up = false;
                position = Vector3.zero;
                touches = new Touch[0];
                multiTouchEnabled = true;
                frame = -1;
            };
        }

        // Host side: the left button's state and the pointer position from now on.
        public static void SetMouse(bool held, Vector3 position)
        {
            Input.held = held;
            Input.position = position;
        }

        // Host side: the touches on the screen from now on (as given, phases included).
        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches ?? new Touch[0];
        }

        // The edges are taken once per frame, the first time anything looks (or before Update at the latest).
        private static void Sync()
        {
            if (frame == Time.frameCount)
                return;
            frame = Time.frameCount;
            down = held && !heldBefore;
            up = !held && heldBefore;
            heldBefore = held;
        }

        public static bool multiTouchEnabled { get; set; } = true;

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            Sync();
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            Sync();
            return button == 0 && up;
        }

        // With multi-touch off only the first touch is reported.
        public static int touchCount
        {
            get { return multiTouchEnabled ? touches.Length : Math.Min(touches.Length, 1); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
                throw new System.ArgumentException("Index out of bounds.");
            return touches[index];
        }
    }
}
