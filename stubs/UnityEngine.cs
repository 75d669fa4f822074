// Stand-in for the Unity engine, not the engine itself: only what src/ calls, plus the frame loop
// that runs Start, Update, coroutines and Invoke on simulated time, a fixed step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Every object belongs to the scene that is loaded when it is made.</summary>
    public class Object
    {
        public string name;

        public Object()
        {
            Engine.objects.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component : Object
    {
        public Transform transform = new Transform();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Clips are blank placeholders that never end: a track plays until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, () => Engine.Call(this, methodName));
        }
    }

    /// <summary>Ints kept in a plain text file in the working folder, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        public const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(path)) return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            if (prefs.TryGetValue(key, out int old) && old == value) return;
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static bool quit;

        public static void Quit()
        {
            quit = true;
        }
    }

    /// <summary>The frame loop, on simulated time: each frame is one fixed step.</summary>
    public static class Engine
    {
        public const float step = 0.01f;
        public static List<Object> objects = new List<Object>();
        static long frame;
        static List<(long due, Action run)> timers = new List<(long, Action)>();

        static int Frames(float seconds)
        {
            return (int)Math.Ceiling(seconds / step - 0.001f);
        }

        internal static void Later(float seconds, Action run)
        {
            timers.Add((frame + Math.Max(1, Frames(seconds)), run));
        }

        /// <summary>Runs the coroutine up to its next yield and wakes it once its wait has passed.</summary>
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(routine));
        }

        internal static void Call(MonoBehaviour script, string method)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            script.GetType().GetMethod(method, flags)?.Invoke(script, null);
        }

        /// <summary>
        /// One frame: a pending scene load, Start of the scripts new to it, the press if any,
        /// Update, then the coroutines and Invokes that are due.
        /// </summary>
        public static void Frame(Action press)
        {
            frame++;
            if (SceneManager.pending != null)
            {
                objects.Clear();
                timers.Clear();
                SceneManager.scene = SceneManager.pending;
                SceneManager.pending = null;
                SceneManager.scenes[SceneManager.scene]();
            }
            foreach (var script in objects.OfType<MonoBehaviour>().Where(s => !s.started).ToList())
            {
                script.started = true;
                Call(script, "Start");
            }
            press?.Invoke();
            foreach (var script in objects.OfType<MonoBehaviour>().ToList())
                Call(script, "Update");
            foreach (var timer in timers.Where(t => t.due <= frame).ToList())
            {
                timers.Remove(timer);
                timer.run();
            }
        }

        /// <summary>Runs the loop for that many seconds, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            for (int i = Frames(seconds); i > 0 && !Application.quit; i--)
                Frame(null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are built by the actions that the start registers under their names.</summary>
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene, pending;

        /// <summary>Takes effect on the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("no scene " + sceneName);
            pending = sceneName;
        }
    }
}
