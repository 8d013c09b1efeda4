// Stand-in for the Unity engine (UnityEngine.GameObject): an object in the scene tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Scene object holding a component list whose first entry is its Transform. Activity, lookups,
    /// messages and searches walk the transform tree and go through EngineDriver for registration,
    /// activation and sending.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        readonly Transform trans;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when a tag not defined in the project
        /// is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = EngineDriver.buildingAsset > 0;
            trans = new Transform();
            trans.gameObject = this;
            components.Add(trans);
            if (!isAsset)
                EngineDriver.AddRoot(this);
        }

        public Transform transform
        {
            get { return trans; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed)
                    return false;
                for (Transform t = trans; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeFlag)
                        return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value)
                return;
            activeFlag = value;
            EngineDriver.RefreshActivation(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
                EngineDriver.Register((MonoBehaviour)c);
            EngineDriver.RefreshActivation(this, false);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy && !isAsset)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in trans)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            EngineDriver.Send(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            EngineDriver.Send(this, methodName, value, true);
        }

        public void BroadcastMessage(string methodName)
        {
            Broadcast(methodName, null, false);
        }

        void Broadcast(string methodName, object value, bool hasValue)
        {
            if (!activeInHierarchy)
                return;
            EngineDriver.Send(this, methodName, value, hasValue);
            foreach (Transform child in trans)
                child.gameObject.Broadcast(methodName, value, hasValue);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineDriver.AllObjects())
            {
                if (go.activeInHierarchy && (go.name == name || go.Path().EndsWith("/" + name)))
                    return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that no active object carries gives null here, whereas Unity throws when the tag
        /// is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineDriver.AllObjects())
            {
                if (go.activeInHierarchy && go.tag == tag)
                    return go;
            }
            return null;
        }

        // The object's path from its root, "Root/Child/Name".
        public string Path()
        {
            return trans.parent == null ? name : trans.parent.gameObject.Path() + "/" + name;
        }
    }
}
