// A stand-in for the Unity engine: objects, components and transforms, as the scripts call them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the template's components onto a new object in the scene
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject template = (GameObject)original;
            GameObject clone = new GameObject(template.name + "(Clone)");
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            clone.transform.localScale = template.transform.localScale;
            foreach (Component component in template.Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies fields shallowly. Unity points a clone's references to
                // its own prefab parts at the clone, but here a field referring to the template or
                // its components still refers to them.
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.Components.Add(copy);
            }
            return clone;
        }

        // The object leaves the scene at the end of the step
        public static void Destroy(Object obj)
        {
            // The cast makes a component passed here throw InvalidCastException, whereas Unity's
            // Destroy removes just that component.
            Engine.Destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public Transform transform { get; }

        // A new object is in the scene, as in Unity
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            return Engine.Scene.Find(go => go.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    // Transforms have no parents: position is localPosition
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return localPosition; }
        }

        public Quaternion rotation
        {
            set { localRotation = value; }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float degrees)
        {
            // Only the z axis turns a 2D scene
            double radians = degrees * axis.z * System.Math.PI / 180.0;
            double x = localPosition.x - point.x;
            double y = localPosition.y - point.y;
            localPosition = new Vector3(
                point.x + (float)(x * System.Math.Cos(radians) - y * System.Math.Sin(radians)),
                point.y + (float)(x * System.Math.Sin(radians) + y * System.Math.Cos(radians)),
                localPosition.z);
        }
    }
}
