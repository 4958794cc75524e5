// A plain stand-in for the Unity engine: only the members that src/ and example/ call, and its frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { public string name; }
    public class Sprite : Object { }

    public class GameObject : Object
    {
        readonly List<Component> _parts = new();
        public bool activeSelf = true;
        public Transform transform;
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
        /// <summary>
        /// This only sets the flag; unlike Unity, an inactive object's behaviours still get Update
        /// here.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => _parts.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            _parts.Add(c);
            if (c is MonoBehaviour b) MonoBehaviour.Add(b);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component { public Vector3 position, forward = new(0, 0, 1); }
    public class Camera : Component { }
    public class CanvasGroup : Component { public bool interactable = true, blocksRaycasts = true; }

    public class Animator : Component
    {
        public readonly HashSet<string> triggers = new();
        /// <summary>
        /// The trigger stays in the set until ResetTrigger; a Unity Animator also clears it when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class MonoBehaviour : Component
    {
        static readonly List<MonoBehaviour> _all = new();
        static readonly List<(float at, MonoBehaviour by, string method)> _due = new();
        bool _started;

        internal static void Add(MonoBehaviour b) { _all.Add(b); b.Call("Awake"); }
        void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        public void Invoke(string methodName, float time) => _due.Add((Time.time + time, this, methodName));

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (var b in _all.Where(b => !b._started).ToList()) { b._started = true; b.Call("Start"); }
            foreach (var b in _all.ToList()) b.Call("Update");
            while (_due.Where(d => d.at <= Time.time).OrderBy(d => d.at).FirstOrDefault() is { by: not null } d) { _due.Remove(d); d.by.Call(d.method); }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => System.Numerics.Vector3.Distance(new(a.x, a.y, a.z), new(b.x, b.y, b.z));
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);

        // The critically damped spring x'' = -w²(x - target) - 2w x', w = 2 / smoothTime, solved over Time.deltaTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float w = 2f / smoothTime, x = current - target, j = (currentVelocity + w * x) * Time.deltaTime, e = MathF.Exp(-w * Time.deltaTime);
            currentVelocity = (currentVelocity - w * j) * e;
            return target + (x + j) * e;
        }
    }

    public static class Time { public static float time, deltaTime; }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// This only raises quitting; unlike a Unity player build, nothing exits.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public float fillAmount; public Sprite sprite; }
    public class Text : Component { public string text; }
}
