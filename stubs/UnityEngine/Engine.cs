// A plain stand-in for the Unity engine: the player loop and a plain physics step (no gravity, no
// collision response), driven one frame at a time by the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool quiet;

        /// <summary>Host side: the frames run so far, this frame's click (GUI pixels from the
        /// top-left) and key, whether the game has quit, and the scenes by name (null when there
        /// is no such scene).</summary>
        public static int frame;
        public static Vector2? click;
        public static KeyCode? key;
        public static bool quit;
        public static Func<string, Action> scenes;
        internal static string levelToLoad;

        internal static void Log(string line)
        {
            if (!quiet)
                Console.WriteLine("  " + line);
        }

        /// <summary>A fresh start: no objects, nothing saved, no input.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            touching.Clear();
            PlayerPrefs.ints.Clear();
            Input.touches = new Touch[0];
            frame = 0;
            click = null;
            key = null;
            quit = false;
            levelToLoad = null;
        }

        public static void Load(string level)
        {
            Action build = scenes(level);
            if (build == null)
            {
                Log("no level named " + level);
                return;
            }
            Log("load level " + level);
            objects.Clear();
            touching.Clear();
            Application.loadedLevelName = level;
            quiet = true;
            build();
            quiet = false;
        }

        /// <summary>One frame, which is also one fixed step.</summary>
        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour mb in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.awoken && !b.started && Runs(b)))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            Call("FixedUpdate");
            Step();
            Call("Update");
            Call("OnGUI");
            click = null;
            key = null;

            foreach (Object o in doomed)
                Remove(o);
            doomed.Clear();
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                Load(level);
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.started && Runs(b)))
                Send(mb, message);
        }

        static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception in a script ends the whole frame and reaches the host, unlike
                // Unity, which logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Destroy(Object o)
        {
            if (o && !doomed.Contains(o))
                doomed.Add(o);
        }

        static void Remove(Object o)
        {
            if (o.destroyed)
                return;
            o.destroyed = true;
            if (o is GameObject go)
            {
                Log("destroy " + go.name);
                objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
                go.transform.children.ToList().ForEach(c => Remove(c.gameObject));
            }
            else if (o is Component c)
            {
                Log("destroy " + c.GetType().Name + " of " + c.gameObject.name);
                c.gameObject.components.Remove(c);
            }
        }

        internal static List<Collider> Colliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>())
                .Where(c => c.enabled && !c.destroyed).ToList();

        /// <summary>Moves the rigidbodies by their velocity, then sends the trigger messages of
        /// the overlaps that began or ended.</summary>
        static void Step()
        {
            foreach (Rigidbody rb in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()))
                rb.transform.position += rb.velocity * Time.deltaTime;

            List<Collider> live = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any pair with a trigger gets messages here, unlike Unity, which sends
                    // trigger messages only when at least one of the two objects has a Rigidbody.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
                Tell(a, b, "OnTriggerEnter");
            // A collider that was disabled, deactivated or destroyed leaves silently.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)))
                Tell(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(mb, message, b);
            foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(mb, message, a);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);

        /// <summary>
        /// The body moves at once, unlike Unity, where MovePosition takes effect in the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector3 extents { get; }

        static bool Within(Vector3 d, Vector3 e) => Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;

        internal bool Overlaps(Collider o) => Within(transform.position - o.transform.position, extents + o.extents);

        internal bool Contains(Vector3 p) => Within(p - transform.position, extents);

        /// <summary>The distance along the ray to the box, or -1 when the ray misses it.</summary>
        internal float Cast(Vector3 origin, Vector3 dir)
        {
            float near = 0, far = float.MaxValue;
            Vector3 c = transform.position, e = extents;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    /// <summary>A box of size centred on its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The box ignores the object's rotation and scale and has no centre offset, unlike Unity's
        /// BoxCollider, which turns and scales with its transform and has a center.
        /// </summary>
        internal override Vector3 extents => size * 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest collider within maxDistance, leaving out those that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Engine.Colliders().Where(c => !c.Contains(origin)))
            {
                float d = c.Cast(origin, direction.normalized);
                if (d >= 0 && d <= best)
                {
                    best = d;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
