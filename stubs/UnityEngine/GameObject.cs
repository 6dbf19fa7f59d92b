// Stand-in for the Unity engine's object tree: GameObject, Component, MonoBehaviour and Transform,
// as far as the game's scripts and the host use them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string can be set as a tag here, unlike Unity, which throws for a tag not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        internal readonly List<Component> Components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.Loaded.Roots.Add(transform);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)Components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here, while Unity also calls OnEnable or OnDisable on the
            // object's behaviours.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called on an added behaviour here, unlike Unity, which calls
            // Awake at once.
            T component = new T { gameObject = this };
            Components.Add(component);
            SceneManager.Loaded.Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object first, then its active children in order, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            return SceneManager.Loaded.ActiveObjects().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return SceneManager.Loaded.ActiveObjects().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    /// <summary>
    /// The player loop finds Start, Update, LateUpdate and the contact messages by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    /// <summary>
    /// Positions are kept as given (no parent space); rotation is an angle about z.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        float angle;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount => children.Count;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Siblings.Remove(this);
                parentTransform = value;
                Siblings.Add(this);
            }
        }

        List<Transform> Siblings => parentTransform != null ? parentTransform.children : SceneManager.Loaded.Roots;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsLastSibling()
        {
            Siblings.Remove(this);
            Siblings.Add(this);
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, angle); }
            set { angle = value.eulerAngles.z; }
        }

        public Vector3 up
        {
            get
            {
                double radians = angle * Math.PI / 180;
                return new Vector3(-(float)Math.Sin(radians), (float)Math.Cos(radians), 0);
            }
            set { angle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI); }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            // Only the z part of the axis counts here, while Unity rotates about the whole axis.
            this.angle = (this.angle + axis.z * angle) % 360;
        }
    }
}
