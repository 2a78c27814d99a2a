// Stand-in for the rest of Unity's UnityEngine and UnityEngine.UI that the scripts call: time, log,
// stored settings, device input, rays and boxes, camera, sound, animation and text. Device and
// renderer parts keep what they are given and do no more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.Step * timeScale;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Keeps its values in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, whereas Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Application
    {
        /// <summary>Read by the host, which stops.</summary>
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    public enum KeyCode { Space, Escape }

    /// <summary>Holds what the host sets.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        /// <summary>
        /// Nothing clears keysUp between frames, so a key stays up until Reset. Unity's GetKeyUp is
        /// true only in the frame of release.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static Vector3 acceleration;
        public static readonly Compass compass = new Compass();
        public static readonly Gyroscope gyro = new Gyroscope();
    }

    public class Compass { public bool enabled; }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest live box that the ray enters within maxDistance; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (direction == Vector3.zero) return false;
            direction.Normalize();
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            foreach (Collider c in Engine.LiveComponents<Collider>())
            {
                Vector3 p = c.transform.position, e = c.bounds.extents;
                float[] lo = { p.x - e.x, p.y - e.y, p.z - e.z }, hi = { p.x + e.x, p.y + e.y, p.z + e.z };
                float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) leave = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter < 0 || enter > leave || enter > maxDistance) continue;
                maxDistance = enter;
                hit.transform = c.transform;
            }
            return hit.transform != null;
        }
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    /// <summary>A box centred on its object, aligned with the world axes, of the size the host sets.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// The box ignores the object's rotation, unlike a Unity BoxCollider, which turns with its
        /// object.
        /// </summary>
        public Bounds bounds => new Bounds { extents = size / 2 };
    }

    /// <summary>Mass 1, no gravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>Camera space looks down its -z.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The aspect is fixed at 16:9, whereas Unity takes it from the screen.
        /// </summary>
        public Matrix4x4 projectionMatrix = Perspective(60, 16 / 9f, 0.3f, 1000);

        static Matrix4x4 Perspective(float fieldOfView, float aspect, float near, float far)
        {
            float f = 1 / (float)Math.Tan(fieldOfView * Math.PI / 360);
            var m = new Matrix4x4();
            m[0, 0] = f / aspect;
            m[1, 1] = f;
            m[2, 2] = (far + near) / (near - far);
            m[2, 3] = 2 * far * near / (near - far);
            m[3, 2] = -1;
            return m;
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Quaternion q = transform.rotation;
                Vector3 p = transform.position;
                Vector3[] rows = { q * new Vector3(1, 0, 0), q * Vector3.up, -(q * Vector3.forward) };
                var m = new Matrix4x4();
                for (int i = 0; i < 3; i++)
                {
                    m[i, 0] = rows[i].x;
                    m[i, 1] = rows[i].y;
                    m[i, 2] = rows[i].z;
                    m[i, 3] = -Vector3.Dot(rows[i], p);
                }
                m[3, 3] = 1;
                return m;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public int plays;
        /// <summary>
        /// plays counts the calls. Unity would play the clip.
        /// </summary>
        public void Play() => plays++;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Texture2D : Object
    {
        public Texture2D(string name) => this.name = name;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, whereas Unity adds the required component when the script is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class RawImage : Component
    {
        public Texture2D texture;
    }
}

namespace UnityScript.Lang
{
    /// <summary>Stand-in for UnityScript's Array; ArrayList does the work.</summary>
    public class Array : System.Collections.ArrayList
    {
        public int length => Count;
    }
}
