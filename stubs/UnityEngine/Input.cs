// Stand-in for Unity's Input: Escape and mouse button 0 with its position, set for a frame by Engine.Tap / Engine.Back.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool s_tapQueued, s_backQueued;
        static bool s_upNext, s_mouseDown, s_mouseHeld, s_mouseUp;
        static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        // A tap: button down in the next frame, up in the frame after.
        internal static void NewFrame()
        {
            s_keysDown.Clear();
            s_keysUp.Clear();
            s_mouseDown = s_mouseUp = false;
            if (s_upNext) { s_upNext = false; s_mouseUp = true; s_mouseHeld = false; }
            if (s_tapQueued)
            {
                s_tapQueued = false;
                s_mouseDown = s_mouseHeld = s_upNext = true;
                s_mouseUp = false;
                mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            }
            if (s_backQueued)
            {
                s_backQueued = false;
                s_keysDown.Add(KeyCode.Escape);
                s_keysUp.Add(KeyCode.Escape);
            }
        }

        internal static void Reset()
        {
            s_tapQueued = s_backQueued = s_upNext = s_mouseDown = s_mouseHeld = s_mouseUp = false;
            s_keysDown.Clear();
            s_keysUp.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key) || key == KeyCode.Mouse0 && s_mouseDown; }
        public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key) || key == KeyCode.Mouse0 && s_mouseUp; }
        public static bool GetKey(KeyCode key) { return s_keysDown.Contains(key) || key == KeyCode.Mouse0 && s_mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_mouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && s_mouseHeld; }
    }

    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323 }
}
