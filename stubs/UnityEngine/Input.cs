// Stand-in for Unity's input: a host with no keyboard, mouse or touch screen; Engine.Touch() gives one touch.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Ended = 3
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // Set by Engine.Touch(), counted down by Engine.Step(): while above 0 one finger touches the screen centre.
        internal static int TouchFramesLeft;

        static bool Touching => TouchFramesLeft > 0;

        static Vector2 ScreenCentre => new Vector2(Screen.width / 2f, Screen.height / 2f);

        public static int touchCount => Touching ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return new Touch { fingerId = 0, position = ScreenCentre, phase = TouchPhase.Began };
        }

        public static Vector3 mousePosition => Touching ? (Vector3)ScreenCentre : Vector3.zero;

        public static bool GetMouseButton(int button) => button == 0 && Touching;
        public static bool GetMouseButtonDown(int button) => button == 0 && Touching;
        public static bool GetMouseButtonUp(int button) => false;

        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
    }
}
