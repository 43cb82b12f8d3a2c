// Stand-in for the Unity engine (UnityEngine): Input (touches and keys fed by the start through the stand-in extras
// SetTouches and PressKey), Touch, KeyCode. Not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition) : this()
        {
            this.fingerId = fingerId; this.position = position; this.phase = phase; this.deltaPosition = deltaPosition;
            tapCount = 1; deltaTime = Time.deltaTime;
        }
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get { return position; } }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Vector3 mouse;
        public static bool multiTouchEnabled = true;
        public static bool simulateMouseWithTouches = true;
        /// <summary>
        /// Always the fixed vector (0, 0, -1) in this stub, unlike Unity, which reports the
        /// device's accelerometer.
        /// </summary>
        public static Vector3 acceleration { get { return new Vector3(0, 0, -1); } }

        // Stand-in extra: the touches seen during the next frame only.
        public static void SetTouches(params Touch[] touches)
        {
            current = touches == null ? new Touch[0] : (Touch[])touches.Clone();
            if (current.Length > 0) mouse = current[0].position;
        }
        // Stand-in extra: GetKeyDown and GetKey are true during the next frame (GetKeyUp the frame after).
        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }

        internal static void EndFrame()
        {
            current = new Touch[0];
            up.Clear();
            up.UnionWith(held);
            held.Clear(); down.Clear();
        }
        internal static void Reset() { current = new Touch[0]; down.Clear(); held.Clear(); up.Clear(); mouse = Vector3.zero; multiTouchEnabled = true; }

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }
        /// <summary>
        /// Always true in this stub, unlike Unity, where the answer depends on the device.
        /// </summary>
        public static bool touchSupported { get { return true; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKey { get { return held.Count > 0 || current.Length > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Mouse buttons here only mirror the phase of the first touch set through SetTouches, for
        /// button 0 alone. Unity reads the real mouse instead.
        /// </summary>
        static TouchPhase? Phase(int button) { return button == 0 && current.Length > 0 ? current[0].phase : (TouchPhase?)null; }
        public static bool GetMouseButton(int button) { TouchPhase? p = Phase(button); return p.HasValue && p.Value != TouchPhase.Canceled; }
        public static bool GetMouseButtonDown(int button) { return Phase(button) == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return Phase(button) == TouchPhase.Ended; }
        /// <summary>
        /// Any axis or button name gives 0 or false in this stub, unlike Unity, which throws an
        /// ArgumentException for a name that is not set up in the input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
