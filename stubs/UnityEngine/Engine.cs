// Stand-in for the Unity engine's runtime: the host registers the scenes, loads the first one, sets
// the input and runs frames. Each frame calls the scripts' Start, Update, coroutines and
// OnTriggerEnter by name, as the engine does, then removes what was destroyed and loads a new scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // Each scene's builder lays out its objects with their components and field values.
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

        public static readonly List<GameObject> objects = new List<GameObject>();

        public static string level;

        public static bool quit;

        internal static string levelToLoad;

        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines =
            new List<(MonoBehaviour, IEnumerator, float)>();

        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Load(string name)
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            level = name;
            levelToLoad = null;
            Time.timeSinceLevelLoad = 0;
            levels[name]();
            // Awake runs once the scene is laid out, so the field values are set by then.
            foreach (GameObject o in objects.ToList()) Awake(o);
        }

        public static void Frame(float realSeconds)
        {
            Time.deltaTime = realSeconds * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            List<Component> components = objects.SelectMany(o => o.components).ToList();
            foreach (Component c in components.Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }

            foreach (Component c in components) Call(c, "Update");

            var due = coroutines.Where(c => c.resumeAt <= Time.timeSinceLevelLoad).ToList();
            coroutines.RemoveAll(c => c.resumeAt <= Time.timeSinceLevelLoad);
            foreach (var (owner, routine, _) in due) Step(owner, routine);

            List<Collider> boxes = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
            {
                if (!Overlap(boxes[i].transform, boxes[j].transform)) continue;
                now.Add((boxes[i], boxes[j]));
                if (touching.Contains((boxes[i], boxes[j]))) continue;
                foreach (Component c in boxes[i].gameObject.components.ToList()) Call(c, "OnTriggerEnter", boxes[j]);
                foreach (Component c in boxes[j].gameObject.components.ToList()) Call(c, "OnTriggerEnter", boxes[i]);
            }

            touching = now;
            objects.RemoveAll(o => o.destroyAt <= Time.timeSinceLevelLoad);
            coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
            Input.touches = new Touch[0];
            Input.mouseButtonDown = false;
            Input.keys.Clear();
            if (levelToLoad != null) Load(levelToLoad);
        }

        internal static List<Collider> Colliders() => objects.SelectMany(o => o.components).OfType<Collider>().ToList();

        internal static void Awake(GameObject o)
        {
            foreach (Component c in o.components) Call(c, "Awake");
        }

        // Runs the coroutine to its next yield, and keeps it until its wait in scaled seconds is over.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.timeSinceLevelLoad + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        private static void Call(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method)?.Invoke(c, args);

        private static bool Overlap(Transform a, Transform b) =>
            Math.Abs(a.position.x - b.position.x) < (a.localScale.x + b.localScale.x) / 2 &&
            Math.Abs(a.position.y - b.position.y) < (a.localScale.y + b.localScale.y) / 2 &&
            Math.Abs(a.position.z - b.position.z) < (a.localScale.z + b.localScale.z) / 2;
    }
}
