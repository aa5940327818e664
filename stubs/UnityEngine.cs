// Stand-in for the Unity engine's object model (UnityEngine): objects, components, scripts and
// scenes, as far as the game's scripts use them. It is not Unity; it runs the scripts on a plain
// frame clock that Engine drives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Base of all engine objects. A destroyed object compares equal to null, as in Unity.</summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Engine.Instantiate(original, null, null, Quaternion.identity);
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Instantiate(original, parent, null, Quaternion.identity);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, null, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        /// <summary>Called when the component is added or copied by Instantiate.</summary>
        internal virtual void Created() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal override void Created() { awoken = started = false; }
        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, keep;

        /// <summary>A new object in the scene, as in Unity.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.Enter(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!inScene) return;
            if (value) Engine.Wake(this);
            else Engine.StopCoroutines(this);
        }

        /// <summary>Without adding it (used by the host).</summary>
        public bool TryGetComponent<T>(out T component) where T : Component
        {
            component = components.OfType<T>().FirstOrDefault();
            return !(component is null);
        }

        public T GetComponent<T>() where T : Component
        {
            if (TryGetComponent<T>(out var found)) return found;
            // A scene that is not written lacks the engine parts its scripts expect, so an engine
            // component that is asked for is added blank; a script is never added this way.
            var type = typeof(T);
            return type.Assembly == typeof(Component).Assembly && !type.IsAbstract ? (T)AddComponent(type) : null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(need.m_Type0.IsInstanceOfType)) AddComponent(need.m_Type0);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.Created();
            components.Add(component);
            if (inScene && activeSelf && component is MonoBehaviour script) Engine.Wake(script);
            return component;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, true);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);

        /// <summary>The first active object of that name; the scenes are not written, so a name that
        /// the scene lacks gives a blank object.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name) ?? new GameObject(name);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parent;

        public Vector3 localPosition
        {
            get => parent is null ? position : position - parent.position;
            set => position = parent is null ? value : parent.position + value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
