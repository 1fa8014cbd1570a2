// A stand-in for the Unity engine, not Unity: art, sound and 2D physics components, and the
// engine's static services. What a player would see or hear goes to standard output; the log goes
// to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity;
        public float angularDrag;
        public float inertia = 1f;
        public float rotation;

        // Torque is applied as one physics step's impulse, in degrees a second.
        public void AddTorque(float torque)
        {
            angularVelocity += torque * Time.deltaTime / inertia;
        }

        // The body sleeps once it stops. Here a torque turns it at once, so it wakes it at once too.
        public bool IsSleeping()
        {
            return angularVelocity == 0f;
        }

        // Turns, slows as Box2D damps, sleeps below 2 degrees a second, and passes every active
        // trigger once a full turn.
        internal void Step()
        {
            float before = rotation;
            rotation += angularVelocity * Time.deltaTime;
            angularVelocity *= 1f / (1f + Time.deltaTime * angularDrag);
            if (Math.Abs(angularVelocity) < 2f)
            {
                angularVelocity = 0f;
            }
            double turns = Math.Abs(Math.Floor(rotation / 360f) - Math.Floor(before / 360f));
            for (int i = 0; i < turns; i++)
            {
                foreach (Collider2D trigger in Object.FindObjectsOfType<Collider2D>().Where(c => c.isTrigger && c.gameObject != gameObject))
                {
                    foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        behaviour.SendMessage("OnTriggerEnter2D", trigger);
                    }
                }
            }
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;

        public void Play()
        {
            Console.WriteLine("Plays " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    // The host sets the touches and the key of the next frame; they last one frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode keyDown = KeyCode.None;

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 0.02f;
    }

    public static class Application
    {
        // Quit marks the player as quitting; the host then stops.
        public static bool isPlaying = true;

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opens " + url);
        }

        public static void Quit()
        {
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    // Kept in PlayerPrefs.txt in the working directory, written on each Set, so that progress
    // survives a restart.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, object> values = Load();

        static Dictionary<string, object> Load()
        {
            Dictionary<string, object> loaded = new Dictionary<string, object>();
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] part = line.Split('\t', 3);
                loaded[part[0]] = part[1] == "int" ? int.Parse(part[2]) : part[2];
            }
            return loaded;
        }

        static void Save()
        {
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}
