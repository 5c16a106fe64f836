// Stand-in for the Unity engine's objects, components and scripts (not Unity's code): only what the
// game's scripts, the example host and the tests call. Scripts get their messages (Start, Update,
// OnTriggerEnter, SendMessage) by method name, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies a GameObject, or the object of a Component, with its components, their field
        /// values and its children; the copy is named "X(Clone)". For a Component it returns the
        /// copy's component of that type.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Copy();
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Say("spawn " + copy.name + " at " + position);
            return original is Component ? copy.components.First(original.GetType().IsInstanceOfType) : copy;
        }

        /// <summary>Takes a GameObject and its children out of the scene, after t seconds if given.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Host.Destroy((GameObject)obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;

        /// <summary>A new object in the scene, with its Transform.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// The first object in the scene with that name, or for "Parent/Child" the child of that
        /// name under an object named Parent.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject root in Host.objects.Where(o => o.name == names[0]).ToList())
            {
                Transform found = root.transform;
                for (int i = 1; i < names.Length && found != null; i++)
                {
                    found = found.children.FirstOrDefault(c => c.name == names[i]);
                }
                if (found != null)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return Host.objects.FirstOrDefault(o => o.tag == tag); }

        /// <summary>Calls the method of that name, with the value if one is given, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            Host.Send(this, methodName, value == null ? new object[0] : new[] { value });
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag };
            copy.transform.Set(transform.localPosition, transform.localRotation);
            foreach (Component component in components.Skip(1))
            {
                Component twin = component.Clone();
                twin.gameObject = copy;
                copy.components.Add(twin);
            }
            foreach (Transform child in transform.children)
            {
                Transform twin = child.gameObject.Copy().transform;
                twin.Set(child.localPosition, child.localRotation);
                twin.parentTransform = copy.transform;
                copy.transform.children.Add(twin);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, then on from there once a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartRoutine(this, routine);
        }

        /// <summary>
        /// As in Unity 4, stops only the routines started by that method's name; the scripts start
        /// theirs from an IEnumerator, which this leaves running.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
        }

        public static void print(object message) { Host.Say(message.ToString()); }
    }

    /// <summary>Position and rotation, relative to the parent; a child follows its parent.</summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 1e-5f)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        internal void Set(Vector3 localPos, Quaternion localRot)
        {
            localPosition = localPos;
            localRotation = localRot;
        }
    }
}
