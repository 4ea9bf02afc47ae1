// Stand-in for the Unity engine: objects, game objects, components and scripts. Not the engine
// itself; it does only what the game's scripts and the example call, in the engine's way.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] internal readonly int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull == bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return base.Equals(other); }

        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, false, default, default);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, false, default, default);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, true, position, rotation);
        }

        /// <summary>Components of type T on live objects that are active in the hierarchy.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched here, so FindObjectsOfType<GameObject>() gives an empty
            // array in this stub. Unity instead returns the game objects that are active.
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) found.Add(t);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.changes++;
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.changes++;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        /// <summary>
        /// This stub only compares the strings, so a tag that is not defined gives false. Unity
        /// instead throws for a tag that is missing from its tag list.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour m) Engine.Wake(m);
            return c;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public bool CompareTag(string t) { return go.CompareTag(t); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.changes++;
                if (go.activeInHierarchy && this is MonoBehaviour m) Engine.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<Engine.Routine> routines = new List<Engine.Routine>();

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { body = routine };
            routines.Add(r);
            Engine.Step(this, r);
        }

        public void StopAllCoroutines() { routines.Clear(); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is dropped, so AddComponent adds no required components in this stub.
        /// Unity instead adds each required component along with the one that carries the
        /// attribute.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
