// Stand-in for Unity's Input: the Escape key and mouse button 0, set for a frame by Engine.Back / Engine.Tap.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool s_tapQueued, s_backQueued;
        static bool s_mouseDown;
        static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();

        // A tap: button down in the next frame.
        internal static void NewFrame()
        {
            s_keysUp.Clear();
            s_mouseDown = false;
            if (s_tapQueued)
            {
                s_tapQueued = false;
                s_mouseDown = true;
            }
            if (s_backQueued)
            {
                s_backQueued = false;
                s_keysUp.Add(KeyCode.Escape);
            }
        }

        internal static void Reset()
        {
            s_tapQueued = s_backQueued = s_mouseDown = false;
            s_keysUp.Clear();
        }

        public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouseDown; }
    }

    public enum KeyCode { Escape = 27 }
}
