// Stands in for Unity's player loop, input, screen, application and log; it draws nothing.
// PlayerLoop, Input's setters and Application.quitRequested are the stand-in's own API, for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Every frame advances time by exactly 1/60 s, unlike Unity's measured frame time.
        /// </summary>
        private const float frameTime = 1f / 60f;
        internal static float time { get; private set; }
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;

            /// <summary>
            /// Runs the routine up to its next yield; false once it has ended.
            /// </summary>
            public bool Step()
            {
                if (!routine.MoveNext())
                    return false;
                resumeAt = time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
                return true;
            }
        }

        /// <summary>
        /// Empties the scene and resets input, time and the quit flag.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            time = 0;
            Input.Reset();
            Application.quitRequested = false;
        }

        /// <summary>
        /// One frame: Start for behaviours not yet started, Update, LateUpdate, coroutines, then the
        /// destroys asked for during the frame; then the clock moves on by frameTime.
        /// </summary>
        public static void RunFrame()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in AllObjects())
                foreach (Component component in obj.components)
                    if (component is MonoBehaviour behaviour)
                        behaviours.Add(behaviour);
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (MonoBehaviour behaviour in behaviours)
                    if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                        Send(behaviour, message);
            // Coroutines resume after LateUpdate here, whereas Unity resumes yield null and
            // WaitForSeconds after Update and before LateUpdate.
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                    coroutines.Remove(coroutine);
                else if (time >= coroutine.resumeAt && !Run(coroutine.Step))
                    coroutines.Remove(coroutine);
            }
            foreach (Object obj in pendingDestroys.ToArray())
            {
                if (obj is GameObject gameObject && !gameObject.destroyed)
                {
                    gameObject.MarkDestroyed();
                    gameObject.transform.parent?.children.Remove(gameObject.transform);
                    roots.Remove(gameObject);
                }
                obj.destroyed = true;
            }
            pendingDestroys.Clear();
            time += frameTime;
            Input.EndFrame();
        }

        internal static GameObject FindActive(Predicate<GameObject> match) => AllObjects().Find(obj => obj.activeInHierarchy && match(obj));

        /// <summary>
        /// Every object of the scene, each root followed by its children, depth first.
        /// </summary>
        internal static List<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            void Add(GameObject obj)
            {
                all.Add(obj);
                foreach (Transform child in obj.transform.children)
                    Add(child.gameObject);
            }
            roots.ForEach(Add);
            return all;
        }

        internal static void Send(MonoBehaviour behaviour, string message) => Run(() => { behaviour.Send(message); return true; });

        /// <summary>
        /// As in Unity, an exception in one script is logged and the frame goes on.
        /// </summary>
        private static bool Run(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }
    }

    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, Escape
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static bool mouseHeld, mouseHeldBefore;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>
        /// Only button 0 can be pressed in this stub; Unity reports the other mouse buttons as
        /// well.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !mouseHeldBefore;

        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
                keys.Add(key);
            else
                keys.Remove(key);
        }

        public static void SetMouseButton(bool held) => mouseHeld = held;

        internal static void EndFrame() => mouseHeldBefore = mouseHeld;

        internal static void Reset()
        {
            keys.Clear();
            mouseHeld = mouseHeldBefore = false;
            mousePosition = new Vector3(0, 0);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080, where Unity reports the real window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// Only sets the flag, and the caller keeps running, whereas Unity's Quit closes the player
        /// and is ignored in the editor.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
