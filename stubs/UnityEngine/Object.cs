// Stand-in for the Unity engine (the host program, not rebuilt): objects and components, with only
// the members the game's scripts use. Host.cs runs their messages the way the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            // A Component passed here fails the cast and throws, unlike Unity, which keeps that
            // component's GameObject.
            Host.kept.Add((GameObject)target);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponentAttribute required in type.GetCustomAttributes<RequireComponentAttribute>(true))
            {
                if (!components.Any(required.type.IsInstanceOfType)) { AddComponent(required.type); }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // While a scene is built, its components wake once all its fields are set, as on a load.
            if (activeSelf && !Host.loading) { Host.Awaken(component); }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) { return; }
            activeSelf = value;
            foreach (Component component in components.ToList())
            {
                if (value) { Host.Awaken(component); }
                else if (component is Behaviour { enabled: true }) { Host.Send(component, "OnDisable"); }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Time.time + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) { Host.coroutines.Add((this, routine)); }
        }
    }

    public class Transform : Component
    {
        private Vector3 euler;
        public Vector3 position;

        /// <summary>Each angle reads back in 0..360, as the engine gives it.</summary>
        public Vector3 localEulerAngles
        {
            get { return euler; }
            // Only wraps each angle, unlike Unity, which stores a rotation and may read back a
            // different but equivalent set of angles.
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        private static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public class ScriptableObject : Object { }
    public class Font : Object { }
    public class AnimationClip : Object { }
    public class AudioClip : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        public readonly Type type;
        public RequireComponentAttribute(Type type) { this.type = type; }
    }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public readonly RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }
}
