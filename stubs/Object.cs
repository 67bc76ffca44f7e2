// Stand-in for the Unity engine: objects, game objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // A destroyed object tests false, as a missing one does.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);

        public static GameObject Instantiate(GameObject original) => original.Copy(original.name + "(Clone)");

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        // A new game object is part of the running scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag in this stub; Unity also runs OnEnable or OnDisable and makes the
        /// children inactive in the hierarchy.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive objects too, unlike Unity's default, which skips inactive game
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(found => found != null);

        // A live copy with copies of the components and children.
        internal GameObject Copy(string copyName)
        {
            GameObject copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components)
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(child.gameObject.name).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Transform
    {
        public GameObject gameObject { get; }
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();

        internal Transform(GameObject owner) => gameObject = owner;

        /// <summary>
        /// Only adds this to the new parent's list in this stub; Unity also removes it from its old
        /// parent and unparents on null instead of throwing.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal object Clone() => MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        // Runs to the first yield at once; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenu : Attribute
    {
        public string menuName;
    }
}
