// Stand-in for the Unity engine, which cannot run here: game objects, components and the
// MonoBehaviour lifecycle, with only the members that the game, the ad stand-in and the start use.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public GameObject parent;
        public List<GameObject> children = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, whose second constructor argument is a list of component types, here it is
        /// the parent, which gets this object added to its children.
        /// </summary>
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                behaviour.Sync();
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Refresh();
            }
        }

        // Calls OnEnable / OnDisable on every component here and below whose activeInHierarchy changed.
        void Refresh()
        {
            foreach (Component component in components.ToArray())
            {
                (component as MonoBehaviour)?.Sync();
            }
            foreach (GameObject child in children.ToArray())
            {
                child.Refresh();
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// Adds the angles straight to eulerAngles with no wrap to 0–360, unlike Unity, which
        /// rotates through a quaternion and reports angles in that range.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, live;

        // Awake once and OnEnable when the object becomes active in the hierarchy, OnDisable when it stops being so.
        internal void Sync()
        {
            bool active = gameObject.activeInHierarchy;
            if (active == live)
            {
                return;
            }
            live = active;
            if (active && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call(active ? "OnEnable" : "OnDisable");
        }

        internal void Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception thrown by a callback here propagates out to the caller, unlike Unity,
            // which logs it and carries on with the frame.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Wait(this, methodName, null, time);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
