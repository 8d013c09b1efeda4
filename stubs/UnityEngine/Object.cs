// Stand-in for the Unity engine (UnityEngine.Object): the base of everything the engine owns,
// with Unity's "destroyed equals null" comparisons, Destroy, Instantiate and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base for engine objects, with comparisons that treat a destroyed object as null, destruction
    /// scheduled through EngineDriver, and Instantiate built on a reflection-based copier of object
    /// trees.
    /// </summary>
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                EngineDriver.ScheduleDestroy(obj, t);
        }

        /// <summary>
        /// For a child object or its component, this marks the whole root hierarchy. Unity only
        /// honours DontDestroyOnLoad for root objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>
        /// Only GameObjects and components can be copied here, since any other Object fails the
        /// cast, whereas Unity can instantiate any Object.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Cloner.Clone(source);
            if (original is GameObject)
                return copy;
            return copy.components[source.components.IndexOf((Component)original)];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Component c in EngineDriver.AllComponents())
            {
                if (c is T && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled))
                    found.Add((T)(Object)c);
            }
            return found.ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    // Copies an object tree as Instantiate does: serialized fields are copied, references inside the
    // tree are pointed at the copy, serializable plain classes are copied deeply.
    static class Cloner
    {
        public static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            EngineDriver.building++;
            try
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally
            {
                EngineDriver.building--;
            }
            EngineDriver.RefreshActivation(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            map[source] = go;
            map[source.transform] = go.transform;
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            if (parent != null)
                go.transform.SetParentLocal(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component nc = go.AddComponent(c.GetType());
                map[c] = nc;
                if (c is Behaviour)
                    ((Behaviour)nc).enabledFlag = ((Behaviour)c).enabledFlag;
            }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value;
                    if (Serialized(f) && TryCopy(f.GetValue(from), f.FieldType, map, depth, out value))
                        f.SetValue(to, value);
                }
            }
        }

        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // A null field of a serializable class stays null in the copy, whereas Unity's
            // serializer creates an instance instead.
            if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
                return value != null || !type.IsValueType;
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped))
                    result = mapped;
                return true;
            }
            // Nesting past this depth is dropped, a lower limit than the ten levels Unity allows.
            if (depth > 7)
                return false;
            if (type.IsArray)
            {
                var src = (Array)value;
                Type et = type.GetElementType();
                Array arr = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object v;
                    if (TryCopy(src.GetValue(i), et, map, depth + 1, out v))
                        arr.SetValue(v, i);
                }
                result = arr;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                Type et = type.GetGenericArguments()[0];
                foreach (object item in (IList)value)
                {
                    object v;
                    list.Add(TryCopy(item, et, map, depth + 1, out v) ? v : null);
                }
                result = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
