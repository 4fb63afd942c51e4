// Stand-in for the Unity 4 engine's input: keys, the Horizontal axis from the arrows, the mouse (or
// on a phone one touch) at a screen point, and the accelerometer, all set by the host. The press
// and lift reach the collider under the pointer as OnMouseDown and OnMouseUpAsButton.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static int pointerDown, pointerUp;
        static GameObject pressed;

        public static Vector3 acceleration;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>Host: the key goes down on the next frame and stays held.</summary>
        public static void Press(KeyCode key) { held[key] = Time.frameCount + 1; }
        public static void Release(KeyCode key) { held.Remove(key); }

        /// <summary>Host: a press at a screen point on the next frame, held until Lift.</summary>
        public static void Touch(Vector2 screen)
        {
            mousePosition = screen;
            pointerDown = Time.frameCount + 1;
            pointerUp = int.MaxValue;
        }

        /// <summary>Host: the pointer lifts on the next frame, or after the frame of its press.</summary>
        public static void Lift()
        {
            if (pointerUp == int.MaxValue) pointerUp = System.Math.Max(Time.frameCount + 1, pointerDown + 1);
        }

        static bool pointerHeld { get { return pointerDown <= Time.frameCount && Time.frameCount < pointerUp; } }

        internal static void Reset()
        {
            held.Clear();
            pointerDown = pointerUp = 0;
            acceleration = Vector3.zero;
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }

        public static bool GetKeyDown(KeyCode key) { int frame; return held.TryGetValue(key, out frame) && frame == Time.frameCount; }

        public static float GetAxis(string axisName)
        {
            return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }

        public static bool GetMouseButton(int button) { return pointerHeld; }

        public static bool GetMouseButtonDown(int button) { return pointerHeld && pointerDown == Time.frameCount; }

        /// <summary>Touches exist on a phone only.</summary>
        public static Touch[] touches
        {
            get
            {
                bool phone = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
                if (!phone || !pointerHeld && pointerUp != Time.frameCount) return new Touch[0];
                TouchPhase phase = !pointerHeld ? TouchPhase.Ended : pointerDown == Time.frameCount ? TouchPhase.Began : TouchPhase.Stationary;
                return new[] { new Touch { position = mousePosition, phase = phase } };
            }
        }

        internal static void SendMouseMessages()
        {
            if (Camera.main == null) return;
            if (GetMouseButtonDown(0))
            {
                pressed = Physics.Pick(Camera.main.ScreenToWorldPoint(mousePosition));
                if (pressed != null) pressed.SendMessage("OnMouseDown", null);
            }
            else if (pointerUp == Time.frameCount && pressed != null)
            {
                if (Physics.Pick(Camera.main.ScreenToWorldPoint(mousePosition)) == pressed) pressed.SendMessage("OnMouseUpAsButton", null);
                pressed = null;
            }
        }
    }
}
