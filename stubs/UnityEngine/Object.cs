// Stand-in for the Unity engine's Object and GameObject, which cannot be had here: a destroyed
// object compares equal to null, Instantiate clones a whole hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        private string m_name = string.Empty;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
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

        public override bool Equals(object o)
        {
            return o == null ? IsNull(this) : ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Takes effect at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            EngineLoop.DestroyLater(obj);
        }

        /// <summary>
        /// Only game objects and components are destroyed here; any other Object is left as is,
        /// whereas Unity destroys it.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                go.Kill();
                go.transform.Detach();
            }
            else if (c != null)
            {
                c.Deactivate();
                c.m_destroyed = true;
                c.m_gameObject.m_components.Remove(c);
            }
        }

        /// <summary>
        /// Components on objects active in the hierarchy, in an array of the asked type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            // Only components are gathered, so asking for GameObject gives an empty array here,
            // while Unity returns the active game objects.
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_components)
                {
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
                }
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Does nothing here; in Unity the target is kept across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Clones the original's whole hierarchy under parent (a new root when null); references
        /// that pointed inside the original point to the matching part of the clone.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // A component passed as original gives null here and fails at source.name, whereas
            // Unity clones that component's whole game object and returns the copied component.
            GameObject source = original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component && !(o is Transform))
                    CopyFields(o, o.GetType(), map);
            }
            copy.transform.Attach(parent);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.m_activeSelf = source.m_activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components)
            {
                if (c is Transform)
                    continue;
                Component k = (Component)c.MemberwiseClone();
                k.m_gameObject = copy;
                k.m_awoken = k.m_started = k.m_onEnabled = false;
                copy.m_components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.m_children)
            {
                CloneTree(child.gameObject, map).transform.Attach(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.FieldType.IsValueType)
                        f.SetValue(target, CopyValue(f.GetValue(target), map));
                }
            }
        }

        /// <summary>
        /// Lists and serializable classes are copied, as Unity's serialization copies them; engine
        /// objects are remapped into the clone.
        /// </summary>
        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            // Arrays are not generic types, so they stay shared with the original here, while
            // Unity's serialization gives the clone its own copy.
            if (v is IList && v.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in (IList)v)
                    list.Add(CopyValue(item, map));
                return list;
            }
            if (v != null && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().IsClass && !(v is string) && !(v is Delegate))
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                CopyFields(copy, copy.GetType(), map);
                return copy;
            }
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        // Whether the components were last told they are active.
        internal bool m_activeState;
        private Transform m_transform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (root)
                m_transform.Attach(null);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                    return false;
                return m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            EngineLoop.Refresh(this);
        }

        /// <summary>
        /// Creates T even through a private constructor; Awake and OnEnable run at once on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (m_activeState)
                c.Activate();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_components)
            {
                if (c is T)
                    found.Add((T)(object)c);
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>
        /// The first active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole here, while Unity treats it as a path
            // through the hierarchy.
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// Calls the method on every behaviour of an active object that has it; as NGUI sends
        /// clicks, a missing receiver is not an error.
        /// </summary>
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in m_components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.enabled && !b.m_destroyed)
                    b.Invoke(methodName);
            }
        }

        internal void Kill()
        {
            foreach (Component c in m_components.ToArray())
            {
                c.Deactivate();
                c.m_destroyed = true;
            }
            m_activeState = false;
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.Kill();
            m_destroyed = true;
        }
    }
}
