// Stand-in for the Unity engine: the player loop that the host steps frame by frame, with
// messages, coroutines, scene loading, time and input, and the host's side of each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build list: each scene's name and the host's builder that fills it.</summary>
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        /// <summary>Input for the next frame only.</summary>
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static bool anyKey;
        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool quit;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static int? load;
        internal static Scene active;
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static int frame;

        /// <summary>Makes a placeholder prefab: an asset that gets no messages, is found by no tag
        /// search and outlives scene loads. Mark it before adding behaviours.</summary>
        public static GameObject Asset(GameObject g)
        {
            g.live = false;
            objects.Remove(g);
            foreach (var c in g.transform.children)
                Asset(c.gameObject);
            return g;
        }

        /// <summary>A click on the object: OnMouseDown to its behaviours.</summary>
        public static void Click(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                Send(b, "OnMouseDown");
        }

        /// <summary>One frame: Starts, Updates, coroutines, then destroys and a requested scene load.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            behaviours.RemoveAll(b => b.destroyed);
            foreach (var b in behaviours.ToList())
                if (!b.started) {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in behaviours.ToList())
                if (b.started) Send(b, "Update");
            foreach (var r in routines.ToList())
                if (r.frame < frame && Time.time >= r.wake) {
                    routines.Remove(r);
                    Run(r.owner, r.routine);
                }
            foreach (var o in doomed.ToList())
                Object.DestroyImmediate(o);
            doomed.Clear();
            if (load is int i) {
                load = null;
                foreach (var o in objects.ToList())
                    Object.DestroyImmediate(o);
                routines.Clear();
                active = new Scene { name = scenes[i].name, buildIndex = i };
                scenes[i].build();
            }
            axes.Clear();
            buttons.Clear();
            anyKey = false;
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.started = false;
            behaviours.Add(b);
            Send(b, "Awake");
        }

        static void Send(MonoBehaviour b, string message)
        {
            if (b.destroyed) return;
            try {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
            } catch (TargetInvocationException e) {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>Runs a coroutine to its next yield. WaitForSeconds waits game time, anything
        /// else one frame.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed) return;
            try {
                if (!routine.MoveNext()) return;
            } catch (Exception e) {
                Console.Error.WriteLine(e);
                return;
            }
            var wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, Time.time + wait, frame));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => Engine.buttons.Contains(buttonName);
        public static bool anyKey => Engine.anyKey;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load happens at the end of the frame; the last valid request of a frame wins.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;
        public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, "with build index " + sceneBuildIndex);
        public static void LoadScene(string sceneName) => Load(Engine.scenes.FindIndex(s => s.name == sceneName), "'" + sceneName + "'");

        static void Load(int index, string scene)
        {
            if (index < 0 || index >= Engine.scenes.Count)
                Console.Error.WriteLine($"Scene {scene} couldn't be loaded because it is not in the build list");
            else
                Engine.load = index;
        }
    }
}
