// Stand-in of the Unity engine's scene objects (Object, GameObject, Component, Transform,
// MonoBehaviour, Vector3), written for this project: only the members that src/ and the example call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>Creates the object at the root of the scene being built or played.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Player.behaviours.Add(behaviour);
            return component;
        }

        /// <summary>The first component of type T, on an active or inactive object; null when none.</summary>
        public T GetComponent<T>() where T : class
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// The first active object named so, or whose path ends with "parent/child/name".
        /// </summary>
        public static GameObject Find(string name)
        {
            var names = name.Split('/');
            foreach (var candidate in Player.objects)
            {
                var transform = candidate.transform;
                var i = names.Length - 1;
                while (i >= 0 && transform != null && transform.gameObject.name == names[i])
                {
                    transform = transform.parent;
                    i--;
                }
                if (i < 0 && candidate.activeInHierarchy)
                    return candidate;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>The world position: the local positions of the object and its parents added up.</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>The child at a name or path such as "frame/musicGame", active or not; null when none.</summary>
        public Transform FindChild(string name)
        {
            var found = this;
            foreach (var part in name.Split('/'))
            {
                found = found.children.Find(child => child.gameObject.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield at once; the player resumes it later.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Resume(routine);
        }

        public static void print(object message)
        {
            Player.Log(message.ToString());
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>The point at t (clamped to 0..1) of the way from a to b.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }
}
