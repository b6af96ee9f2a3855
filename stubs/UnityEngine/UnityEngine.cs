// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts
// and the start call, each doing its plain work. Engine.cs holds the frame loop that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => $"({x:0.#}, {y:0.#}, {z:0.#})";
    }

    // Keeps the angles about each axis; the scripts turn objects about z alone.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    // The camera is orthographic and looks along +z, so a ray needs only its origin.
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public enum TouchPhase { Began, Moved }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform from = (original as GameObject)?.transform ?? (Transform)(Object)original;
            return Instantiate(original, from.position, from.rotation);
        }

        // Clones a prefab GameObject or Transform, with its tag, scale and components, into the scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject from = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = new GameObject(from.name + "(Clone)") { tag = from.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = from.transform.localScale;
            foreach (Component component in from.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }

            Engine.Awake(clone);
            return (T)(Object)(original is GameObject ? clone : clone.transform);
        }

        // The object goes at the end of the frame once t scaled seconds have passed.
        public static void Destroy(GameObject obj, float t = 0)
        {
            obj.destroyAt = Math.Min(obj.destroyAt, Time.timeSinceLevelLoad + t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        public readonly List<Component> components = new List<Component>();

        internal float destroyAt = float.MaxValue;

        // A prefab stays out of the scene and never runs; Instantiate clones it into the scene.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab) Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal bool started;

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Quaternion rotation;

        public Vector3 localScale = new Vector3(1, 1, 1);

        // Moves along the world axes, which are the object's own while it is not turned.
        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }

        public void Rotate(Vector3 eulers)
        {
            Vector3 angles = rotation.eulerAngles;
            rotation.eulerAngles = new Vector3(angles.x + eulers.x, angles.y + eulers.y, angles.z + eulers.z);
        }
    }

    // A box: the transform's position and localScale.
    public class Collider : Component
    {
    }

    // Orthographic, so a screen point and the world point under it share x and y.
    public class Camera : Component
    {
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };

        public Vector3 WorldToScreenPoint(Vector3 position) =>
            new Vector3(position.x, position.y, position.z - transform.position.z);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;

        // The frame's real time times timeScale.
        public static float deltaTime { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        // Both ends can come out: a whole number from 0 to 2^24 is laid onto the range.
        public static float Range(float min, float max) =>
            (float)(min + (max - min) * (random.Next(0x1000001) / (double)0x1000000));
    }

    // The host sets these for one frame, and the engine clears them when the frame ends.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static bool mouseButtonDown;

        public static Vector3 mousePosition;

        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Physics
    {
        // Gives the nearest box in front of the ray's origin that holds its x and y.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (Collider box in Engine.Colliders())
            {
                Vector3 p = box.transform.position, s = box.transform.localScale;
                float front = p.z - s.z / 2;
                if (Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2 &&
                    p.z + s.z / 2 >= ray.origin.z && front < nearest)
                {
                    nearest = front;
                    hit.point = new Vector3(ray.origin.x, ray.origin.y, Math.Max(front, ray.origin.z));
                    hit.transform = box.transform;
                }
            }

            return hit.transform != null;
        }
    }

    // Kept in a file, one "key=value" a line, so that the values outlast the program.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        private static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static float GetStreamProgressForLevel(string name) => Engine.levels.ContainsKey(name) ? 1 : 0;

        // The named scene replaces this one at the end of the frame.
        public static void LoadLevel(string name) => Engine.levelToLoad = name;

        public static void Quit() => Engine.quit = true;
    }
}
