// Stands in for the Unity engine: a plain scene of objects and components, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)(Object)original;
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.tag = source.tag;
            clone.activeSelf = source.activeSelf;
            clone.transform.position = source.transform.position;
            clone.transform.rotation = source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            // Components are shallow memberwise copies, and children are not cloned; Unity also
            // clones the child objects.
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return component != null ? (T)(Object)clone.GetComponent(component.GetType()) : (T)(Object)clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Transform t = clone is Component ? (clone as Component).transform : (clone as GameObject).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Acts at once and takes only a GameObject, so a component throws InvalidCastException.
        /// Unity destroys after the current update loop and removes just the component when given
        /// one.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            GameObject.all.Remove(go);
            go.components.ForEach(c => c.destroyed = true);
            go.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return GameObject.all.Where(g => includeInactive || g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            }
            // No Awake runs here; Unity calls it at once on an active object, while the host sends
            // it on its next Frame.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Only sets the flag here: no OnEnable or OnDisable is sent and children stay active,
        /// whereas Unity deactivates the whole hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.activeSelf && g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.activeSelf && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        List<Transform> children = new List<Transform>();

        public Vector3 forward
        {
            get
            {
                Vector3 e = rotation.eulerAngles * (float)(Math.PI / 180);
                return new Vector3((float)(Math.Cos(e.x) * Math.Sin(e.y)), (float)-Math.Sin(e.x), (float)(Math.Cos(e.x) * Math.Cos(e.y)));
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }
    }
}
