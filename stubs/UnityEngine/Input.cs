// Stand-in for the Unity engine: input, screen, time, and the frame loop the host drives (UnityHost).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount { get { return UnityHost.touches.Count; } }
        public static Touch GetTouch(int index) { return UnityHost.touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return UnityHost.keysDown.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 540 by 960 in this stub, unlike Unity, where Screen.width and height give the
        /// size of the current window or display.
        /// </summary>
        public static int width { get { return 540; } }
        public static int height { get { return 960; } }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame counts as 0.02 seconds here and time is frameCount times 0.02, unlike Unity,
        /// which measures real elapsed time.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return frameCount * 0.02f; } }
        public static int frameCount { get; internal set; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only counts the call and logs it in this stub, unlike Unity, which vibrates the device.
        /// </summary>
        public static void Vibrate() { UnityHost.vibrations++; Debug.Log("Handheld: vibrate"); }
    }

    public static class UnityHost
    {
        public static List<Touch> touches = new List<Touch>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static List<string> guiLabels = new List<string>();
        public static int vibrations;

        // One frame: Start, FixedUpdate, 2D bodies, Update, coroutines, OnGUI; then the frame's input is cleared.
        public static void Frame()
        {
            Time.frameCount++;
            Engine.live.RemoveAll(c => c.destroyed);
            var all = Engine.live.ToArray();
            foreach (var c in all) if (c is MonoBehaviour m && m.isActiveAndEnabled && !m.destroyed) Engine.Start(m);
            Each(all, "FixedUpdate");
            foreach (var c in all) if (c is Rigidbody2D rb && !rb.destroyed && rb.gameObject.Live) rb.Step(Time.fixedDeltaTime);
            Each(all, "Update");
            Engine.RunCoroutines();
            guiLabels.Clear();
            Each(all, "OnGUI");
            touches.Clear();
            keysDown.Clear();
        }
        static void Each(Component[] all, string message)
        {
            foreach (var c in all)
                if (c is MonoBehaviour m && m.isActiveAndEnabled && !m.destroyed)
                {
                    Engine.Start(m);
                    if (m.isActiveAndEnabled && !m.destroyed) Engine.Send(m, message);
                }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var c in Engine.live.ToArray())
                if (c is MonoBehaviour && !c.destroyed && c.gameObject.Live) Engine.Send(c, "OnApplicationPause", paused);
        }

        public static void Collide(GameObject a, GameObject b)
        {
            var p = (Vector2)((a.transform.position + b.transform.position) * 0.5f);
            Hit(a, b, p);
            Hit(b, a, p);
        }
        static void Hit(GameObject to, GameObject other, Vector2 point)
        {
            if (!to.Live) return;
            var col = new Collision2D
            {
                gameObject = other,
                rigidbody = other.GetComponent<Rigidbody2D>(),
                contacts = new[] { new ContactPoint2D { point = point } }
            };
            foreach (var c in to.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, "OnCollisionEnter2D", col);
        }

        public static List<GameObject> Roots()
        {
            return Engine.objects.FindAll(g => g.transform.parent == null);
        }
    }
}
