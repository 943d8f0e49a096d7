// Stands in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public int layer;

        // Passing typeof(RectTransform) makes a UI object, as in Unity.
        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            // Only RectTransform is looked for. Other types passed are not added, unlike Unity,
            // which adds a component of each.
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.Objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Awake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Engine.Awake(this);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        // What the engine itself does to a component each frame, after the scripts' Update.
        internal virtual void Tick() { }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public enum Space
    {
        World
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// World position is a plain field here, so moving a parent does not move its children,
        /// unlike Unity, where a child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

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

        /// <summary>
        /// Only direct children with exactly that name match, while Unity also takes a
        /// slash-separated path to search deeper.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
        public void Translate(Vector3 translation, Space relativeTo) { position = position + translation; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
