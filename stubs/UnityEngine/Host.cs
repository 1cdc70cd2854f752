// Stand-in for the Unity engine, written for this project: time, keys and the frame loop. Host is
// not Unity's API: it is the host's part, which runs the frames that the engine would run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// One 0.02 s frame with those keys held: Start for the behaviours not started yet, then
        /// FixedUpdate (not while timeScale is 0), then Update, then the coroutines that are due.
        /// </summary>
        public static void Frame(params KeyCode[] held)
        {
            Input.Hold(held);
            Time.frameCount++;
            // Kept in double steps of 0.02, so long runs do not drift from the waits.
            Time.now += 0.02 * Time.timeScale;
            Time.unscaled += 0.02;
            foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start", null);
            }
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
            }
            Call("Update");
            Coroutine.RunDue();
        }

        /// <summary>
        /// As many frames as make those seconds, with the keys held all along.
        /// </summary>
        public static void Run(float seconds, params KeyCode[] held)
        {
            for (int i = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i > 0; i--)
            {
                Frame(held);
            }
        }

        /// <summary>
        /// An empty scene: no objects, time 0, timeScale 1, no keys, no scene asked for.
        /// PlayerPrefs stay until DeleteAll.
        /// </summary>
        public static void Reset()
        {
            GameObject.scene.Clear();
            Coroutine.running.Clear();
            Time.now = Time.unscaled = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Hold();
            SceneManager.requested = null;
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour behaviour in Running().Where(b => b.started))
            {
                behaviour.Call(method, null);
            }
        }

        // Read lazily, so a behaviour disabled earlier in the same pass is skipped.
        static IEnumerable<MonoBehaviour> Running()
        {
            return GameObject.scene.ToArray()
                .SelectMany(g => g.GetComponents<MonoBehaviour>())
                .Where(b => b.enabled && b.gameObject.activeInHierarchy);
        }
    }

    public static class Time
    {
        internal static double now;
        internal static double unscaled;
        internal static int frameCount;

        public static float timeScale = 1;
        public static float time => (float)now;
        public static float deltaTime => fixedDeltaTime * timeScale;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode
    {
        Space,
        E,
        Q,
        A,
        D,
        Escape,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void Hold(params KeyCode[] keys)
        {
            down = new HashSet<KeyCode>(keys.Where(k => !held.Contains(k)));
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        }

        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal")
            {
                return 0;
            }
            return held.Contains(KeyCode.D) || held.Contains(KeyCode.RightArrow) ? 1 : held.Contains(KeyCode.A) || held.Contains(KeyCode.LeftArrow) ? -1 : 0;
        }
    }
}
