// Stand-in for the Unity engine: objects, game objects, components and transforms, with no rendering or layout.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Object x && this == x;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            // Here a component leaves its game object's list at once, while Unity delays actual
            // destruction until after the current frame's update loop.
            if (obj)
            {
                (obj as Component)?.gameObject.components.Remove((Component)obj);
                Host.Kill(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Host.Clone(original);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Here any game object is marked kept, even a child, while Unity keeps only root game
            // objects and components on them.
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal bool inScene = true;
        [NonSerialized] internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            // Each game object made here starts with a RectTransform, while Unity gives a plain
            // Transform to one made with this constructor.
            Add(new RectTransform());
            Host.scene.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Add(new T());
            Host.Serialize(c);
            Host.Refresh(this);
            return c;
        }

        internal Component Add(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Host.scene.Find(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return go.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentT; }
        }

        public void SetParent(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            Host.Refresh(go);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool awoken, live, started;
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set { on = value; Host.Refresh(go); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Time.time + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(this, routine);
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
