// A plain stand-in for the Unity engine's player loop: frames of 1/60 s on a clock of its own, the
// scripts' Awake, Start and Update, coroutines, scene loads, the keyboard and the app's focus.
// The host (example/) hands in the scene builder and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static string pendingScene;
        internal static KeyCode keyDown;
        internal static double clock;

        // Builds the named scene's objects; false where there is no such scene.
        public static Func<string, bool> SceneBuilder;
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        // True while a scene load or a coroutine that can go on is waiting for the next frame.
        public static bool Busy => pendingScene != null || routines.Any(Ready);

        public static void Press(KeyCode key)
        {
            keyDown = key;
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                Send(script, "OnApplicationFocus", focus);
            }
        }

        public static void Frame()
        {
            clock += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && s.gameObject.activeSelf))
            {
                Send(script, "Update");
            }
            keyDown = KeyCode.None;
            foreach (Coroutine routine in routines.ToArray())
            {
                if (Ready(routine))
                {
                    Advance(routine);
                }
            }
            if (pendingScene != null)
            {
                Load();
            }
        }

        internal static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        static void Load()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            List<GameObject> current = objects;
            objects = new List<GameObject>();
            if (!SceneBuilder(sceneName))
            {
                objects = current;
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            routines.Clear();
            SceneName = sceneName;
            List<MonoBehaviour> scripts = Scripts().ToList();
            scripts.ForEach(s => Send(s, "Awake"));
            scripts.ForEach(s => Send(s, "Start"));
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        // Calls a script's message by its name, whatever its access; an exception is logged and the loop goes on.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            try
            {
                method?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static bool Ready(Coroutine coroutine)
        {
            switch (coroutine.wait)
            {
                case WaitForSeconds _: return clock >= coroutine.until;
                case WaitUntil until: return until.predicate();
                case AsyncOperation operation: return operation.isDone;
                default: return true;
            }
        }

        static void Advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    routines.Remove(coroutine);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                routines.Remove(coroutine);
                return;
            }
            coroutine.wait = coroutine.routine.Current;
            if (coroutine.wait is WaitForSeconds seconds)
            {
                coroutine.until = clock + seconds.seconds;
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal object wait;
        internal double until;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime and smoothDeltaTime from the real frames, while this stub
        /// returns a fixed 1/60 s, so every Frame advances the clock by the same step and each wait
        /// in seconds lands on a known frame count.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float smoothDeltaTime => 1f / 60;
    }

    /// <summary>
    /// This stub defines only None and Escape, unlike Unity's KeyCode, which names every key; None
    /// is what Frame writes back after each frame's Updates so that a press is seen by one frame
    /// only.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.keyDown == key;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.LoadScene(sceneName);
        }
    }
}
