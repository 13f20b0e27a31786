// Stand-in for the Unity engine's object model: game objects, components and transforms.
// Nothing is drawn; a position is a plain screen position and a parent's position or scale
// does not carry to its children.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // clones the original's whole game object with no parent and returns the clone's matching component
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject source = original.gameObject;
            return (T)Clone(source).components[source.components.IndexOf(original)];
        }

        static GameObject Clone(GameObject source)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.components.Clear();

            foreach (Component component in source.components)
            {
                copy.components.Add(component.CloneFor(copy));
            }

            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject).transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        // takes the game object, with its children, out of the scene
        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).transform.SetParent(null, false);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Here every new GameObject gets a RectTransform as its transform; in Unity a plain
            // new GameObject gets a Transform, not a RectTransform.
            components.Add(new RectTransform { gameObject = this });
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // calls the named method, private ones too, on each MonoBehaviour of this object
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // A method that is missing or only takes parameters is skipped silently here,
                // whereas Unity's SendMessage by default reports an error when no receiver is
                // found.
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
                try
                {
                    method?.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        // moves this transform to the end of the parent's children
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // worldPositionStays is ignored here; in Unity, true keeps the world position by
            // changing the local one.
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        internal override Component CloneFor(GameObject owner)
        {
            Transform copy = (Transform)base.CloneFor(owner);
            copy.children = new List<Transform>();
            copy.parent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets the flag here; no sound is played.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // a blank placeholder: there is no art here
    public class Sprite : Object { }
}
