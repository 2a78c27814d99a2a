// Stand-in for the Unity engine's frame loop, the host's part: one call of Frame runs one frame at a
// fixed step of 1/60 s, as shared/ENGINE.md says. Not the engine: no rendering, no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1 / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;
        static double clock;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            double until;
            int stepped;

            public bool Due => stepped < frame && clock >= until - 1e-9;

            public void Step()
            {
                stepped = frame;
                if (!body.MoveNext()) routines.Remove(this);
                else until = clock + (body.Current is WaitForSeconds w ? w.seconds : 0);
            }
        }

        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Live => objects.Where(o => o.live).ToList();

        /// <summary>Empties the scene and the static state, for a new one.</summary>
        public static void Reset()
        {
            objects.Clear();
            pending.Clear();
            routines.Clear();
            touching.Clear();
            frame = 0;
            clock = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Input.keysUp.Clear();
            Input.acceleration = Vector3.zero;
            Input.gyro.attitude = Quaternion.identity;
            Application.hasQuit = false;
            Cardboard.SDK = new Cardboard();
        }

        public static void Frame()
        {
            frame++;
            clock += (double)Step * Time.timeScale;
            Physics();
            foreach (MonoBehaviour s in Scripts())
                if (!s.started && Runs(s))
                {
                    s.started = true;
                    if (Call(s, "Start") is IEnumerator routine) s.StartCoroutine(routine);
                }
            foreach (MonoBehaviour s in Scripts()) if (s.started && Runs(s)) Call(s, "Update");
            foreach (Routine r in routines.ToList())
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.Due) Guard(r.Step);
            foreach (MonoBehaviour s in Scripts()) if (s.started && Runs(s)) Call(s, "LateUpdate");
            foreach (MonoBehaviour s in Scripts())
                if (s.started && Runs(s) && s.GetComponent<Camera>() != null) Call(s, "OnPreCull");
            // Only destroyed GameObjects are removed. A component passed to Destroy is dropped
            // from the list with no effect, whereas Unity removes that component.
            foreach (GameObject o in pending.OfType<GameObject>().ToList()) Remove(o);
            pending.Clear();
        }

        internal static List<T> LiveComponents<T>() => Live.SelectMany(o => o.components.OfType<T>()).ToList();
        static IEnumerable<MonoBehaviour> Scripts() => LiveComponents<MonoBehaviour>();
        static bool Runs(MonoBehaviour s) => s.enabled && s.gameObject.live;

        static void Physics()
        {
            foreach (Rigidbody body in LiveComponents<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            var colliders = LiveComponents<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A pair collides when either side has a Rigidbody and the world-aligned boxes
                    // overlap. Unity also requires a non-kinematic body.
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var s in a.gameObject.components.OfType<MonoBehaviour>()) Call(s, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    foreach (var s in b.gameObject.components.OfType<MonoBehaviour>()) Call(s, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, e = a.bounds.extents + b.bounds.extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            foreach (Component c in o.components) c.destroyed = true;
            foreach (Transform child in o.transform.Children) Remove(child.gameObject);
            o.transform.parent = null;
            objects.Remove(o);
        }

        /// <summary>Calls a callback by name, as the engine does; what it throws goes to the log.</summary>
        static object Call(MonoBehaviour s, string name, params object[] args)
        {
            MethodInfo m = s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A callback whose parameter count differs is skipped. So an OnCollisionEnter declared
            // with no parameter is never called, though Unity calls it.
            if (m == null || m.GetParameters().Length != args.Length) return null;
            object result = null;
            Guard(() => result = m.Invoke(s, args));
            return result;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception thrown = (e as TargetInvocationException)?.InnerException ?? e;
                Debug.Log(thrown.GetType().Name + ": " + thrown.Message + " " + thrown.StackTrace?.Split('\n')[0].Trim());
            }
        }
    }
}
