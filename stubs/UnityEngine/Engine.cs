// Stand-in for the Unity engine, written from what these scripts call: the host's side, which the
// start drives. It holds the running level's objects and runs a frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<Drawn> drawn = new List<Drawn>();
        public static int level;
        public static bool quit;

        // The start's builder of each level's objects.
        public static Action<int> levels;

        internal static int? next;
        internal static Vector2? click;
        static readonly List<GameObject> dying = new List<GameObject>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Reset()
        {
            Time.time = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            quit = false;
        }

        // The clip that the object plays, or null.
        public static string Playing(GameObject o)
        {
            AnimationState state = o.animation ? o.animation.playing : null;
            return state == null ? null : state.name;
        }

        // Hold an axis at a value, or a button or key, until it is released.
        public static void Hold(string name, float value)
        {
            Input.held[name] = value;
        }

        public static void Release(string name)
        {
            Input.held.Remove(name);
        }

        // Goes down in the next frame only.
        public static void Press(string name)
        {
            Input.down.Add(name);
        }

        public static void Click(float x, float y)
        {
            click = new Vector2(x, y);
        }

        // Every object of the level is destroyed and the builder for that index runs.
        public static void Load(int index)
        {
            foreach (GameObject o in objects.ToArray()) Remove(o);
            dying.Clear();
            touching.Clear();
            next = null;
            level = index;
            levels(index);
        }

        // Keeps an object, with its children, out of the level.
        public static GameObject Prefab(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children) Prefab(child.gameObject);
            return o;
        }

        internal static void Destroy(GameObject o)
        {
            if (dying.Contains(o)) return;
            dying.Add(o);
            foreach (Transform child in o.transform.children) Destroy(child.gameObject);
        }

        static void Remove(GameObject o)
        {
            objects.Remove(o);
            o.destroyed = true;
            foreach (MonoBehaviour script in Scripts(o)) Call(script, "OnDestroy");
        }

        static List<MonoBehaviour> Scripts(GameObject o)
        {
            var scripts = new List<MonoBehaviour>();
            foreach (Component c in o.components) if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
            return scripts;
        }

        // Called by name, public or private; what it throws is printed and the frame goes on.
        static void Call(MonoBehaviour script, string method, params object[] args)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        // To each enabled, started script of the objects that are still active.
        static void Send(List<GameObject> now, string method)
        {
            foreach (GameObject o in now)
                foreach (MonoBehaviour script in Scripts(o))
                    if (o.activeSelf && script.enabled && script.started) Call(script, method);
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<GameObject> now = objects.FindAll(o => o.activeSelf);
            foreach (GameObject o in now)
                foreach (MonoBehaviour script in Scripts(o))
                    if (script.enabled && !script.started)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
            Send(now, "Update");

            now = objects.FindAll(o => o.activeSelf);
            foreach (GameObject o in now)
            {
                if (o.animation) o.animation.Run(Time.deltaTime);
                if (o.audio && o.audio.isPlaying) o.audio.Run(Time.deltaTime);
            }
            Triggers(now);

            drawn.Clear();
            Send(now, "OnGUI");
            Input.down.Clear();
            click = null;

            foreach (GameObject o in dying.ToArray()) Remove(o);
            dying.Clear();
            if (next != null) Load(next.Value);
        }

        // OnTriggerEnter on a trigger's scripts, the first frame another collider overlaps it.
        static void Triggers(List<GameObject> now)
        {
            var colliders = new List<Collider>();
            foreach (GameObject o in now) colliders.AddRange(o.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
            foreach (Collider trigger in colliders)
            {
                if (!trigger.isTrigger) continue;
                foreach (Collider other in colliders)
                {
                    if (other.gameObject == trigger.gameObject) continue;
                    if (!trigger.Overlaps(other)) touching.Remove((trigger, other));
                    else if (touching.Add((trigger, other)))
                        foreach (MonoBehaviour script in Scripts(trigger.gameObject)) Call(script, "OnTriggerEnter", other);
                }
            }
        }
    }
}
