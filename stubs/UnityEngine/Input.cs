// Stand-in for Unity's Input: keys, mouse and touches fed by the start (PressKey, SetMouse, SetTouches) for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27, A = 97, B = 98, F = 102 }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static Touch[] pendingTouches, frameTouches = new Touch[0];
        static bool pendingButton, button;
        static Vector3 pendingMouse, mouse;

        public static void PressKey(KeyCode key) { pendingKeys.Add(key); }
        public static void SetTouches(params Touch[] touches) { pendingTouches = touches; }
        public static void SetMouse(Vector3 position, bool buttonDown) { pendingMouse = position; pendingButton = buttonDown; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 is ever fed, so buttons 1 and 2 always give false here, whereas Unity
        /// reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Input.button; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }

        internal static void BeginFrame()
        {
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
            frameTouches = pendingTouches ?? new Touch[0];
            pendingTouches = null;
            mouse = pendingMouse;
            button = pendingButton;
            pendingButton = false;
        }
        internal static void EndFrame() { keys.Clear(); frameTouches = new Touch[0]; button = false; }
        internal static void Reset() { pendingKeys.Clear(); EndFrame(); pendingTouches = null; pendingButton = false; pendingMouse = mouse = Vector3.zero; }
    }
}
