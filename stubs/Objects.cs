// Stand-in for Unity's UnityEngine objects: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with the scene that holds them. Not the engine: only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) => Engine.pending.Add(o);

        /// <summary>Copies the object (not its children), active, with a copy of each component's fields.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            // Unity also clones the children and keeps the original's active state.
            var copy = new GameObject(source.name) { tag = source.tag };
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone is shallow, so fields pointing at other objects of the template
                // still point at the originals. Unity remaps references within the cloned
                // hierarchy.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.started = false;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }
    }

    public class GameObject : Object
    {
        public bool active = true;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>Active, and all its parents too.</summary>
        public bool live => active && !destroyed && (transform.parent == null || transform.parent.gameObject.live);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs to the first yield at once; the frames run the rest.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            r.Step();
        }
    }

    public enum Space { World }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;

        /// <summary>Set by the host; local position and rotation stay as they are.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Unity's parent setter instead keeps the world position and rotation and changes
                // the local ones.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        internal IEnumerable<Transform> Children => children.ToList();

        public Vector3 position
        {
            // No scale enters here, whereas Unity's world position also applies the parents'
            // localScale.
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        /// <summary>Setting it faces that way with world up.</summary>
        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set
            {
                float length = (float)Math.Sqrt(Vector3.Dot(value, value));
                if (length == 0) return;
                const float deg = (float)(180 / Math.PI);
                rotation = Quaternion.Euler((float)Math.Asin(-value.y / length) * deg, (float)Math.Atan2(value.x, value.z) * deg, 0);
            }
        }

        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(Vector3 eulers, Space relativeTo) => rotation = Quaternion.Euler(eulers.x, eulers.y, eulers.z) * rotation;
        public void LookAt(Vector3 point) => forward = point - position;

        /// <summary>Finds by names, from the scene root when the path starts with "/".</summary>
        public Transform Find(string path)
        {
            IEnumerable<Transform> level = path.StartsWith("/") ? Engine.objects.Select(o => o.transform).Where(t => t.parent == null) : children;
            Transform found = null;
            foreach (string name in path.Split('/').Where(n => n != ""))
            {
                found = level.FirstOrDefault(t => t.gameObject.name == name);
                if (found == null) return null;
                level = found.children;
            }
            return found;
        }
    }
}
