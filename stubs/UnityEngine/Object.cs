// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts call, with Unity's behaviour
// where they rely on it. Frames, messages and coroutines are run by Scene (Scene.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }
        internal virtual bool Alive => true;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Only a GameObject can be copied here: a Component argument fails the cast with
        /// InvalidCastException, whereas Unity clones that component's whole object and returns the
        /// matching component.
        /// </summary>
        public static Object Instantiate(Object original) => Scene.Copy((GameObject)original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Scene.Copy((GameObject)original, t => { t.position = position; t.rotation = rotation; });

        /// <summary>Removes the object with its children after the frame's Updates and coroutines; a texture is released at once.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject or a Texture is acted on, and any other Component is left in
            // place, whereas Unity's Destroy removes that component from its object.
            if (obj is GameObject go && go) Scene.pendingDestroy.Add(go);
            if (obj is Texture texture) texture.released = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal bool self = true, destroyed, prefab;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Scene.objects.Add(this);
        }

        internal override bool Alive => !destroyed;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        /// <summary>In the scene (not part of a prefab), active and not destroyed: it gets messages.</summary>
        internal bool Running => !destroyed && activeInHierarchy && !Root.prefab;

        public static GameObject Find(string name) =>
            Scene.objects.FirstOrDefault(o => o.name == name && o.Running);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = Running;
            self = value;
            // Deactivating sends no OnDisable here, unlike Unity, which calls OnDisable on each
            // enabled script that leaves the running scene; only activation sends messages.
            if (!was && Running) Scene.Wake(this);
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool wake)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => r.type.IsInstanceOfType(c))) AddComponent(r.type, wake);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Scene.behaviours.Add(b);
                if (wake && Running) Scene.Wake(b);
            }
            return c;
        }

        /// <summary>Calls the method of that name, of any visibility, on each script of the object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = Scene.Method(b.GetType(), methodName);
                if (m == null) continue;
                received = true;
                if (Scene.Invoke(b, m) is IEnumerator e) Scene.StartRoutine(b, e, null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        internal override bool Alive => go != null && !go.destroyed;
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // Disabling sends nothing in this stub, whereas Unity calls OnDisable when a
                // running script is disabled.
                if (value && this is MonoBehaviour b && go.Running) Scene.Wake(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal bool Live => Alive && on && go.Running;

        public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartRoutine(this, routine, null);

        /// <summary>A method that returns IEnumerator runs as a coroutine under its name; a void one is just called.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Scene.Method(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Scene.Invoke(this, m) is IEnumerator e ? Scene.StartRoutine(this, e, methodName) : null;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Scene.routines.Where(c => c.owner == this && c.name == methodName)) c.done = true;
        }
    }

    public sealed class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position, rotation and scale, as Unity's does.</summary>
        public Transform parent { get => up; set => SetParent(value, true); }

        internal void SetParent(Transform value, bool keepWorld)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            up?.children.Remove(this);
            up = value;
            value?.children.Add(this);
            if (!keepWorld) return;
            position = pos;
            rotation = rot;
            localScale = up == null ? scale : Vector3.Scale(scale, Vector3.Inverse(up.lossyScale));
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.TransformPoint(localPosition);
            set => localPosition = up == null ? value : up.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        internal Vector3 TransformPoint(Vector3 p)
        {
            var inParent = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return up == null ? inParent : up.TransformPoint(inParent);
        }
        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            var inParent = up == null ? world : up.InverseTransformPoint(world);
            return Vector3.Scale(Vector3.Inverse(localScale), Quaternion.Inverse(localRotation) * (inParent - localPosition));
        }

        /// <summary>A direct child of that name, active or not.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
