// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour and Transform: life-cycle
// messages are called by name, as the engine calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_onEnabled;

        private static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal bool IsRunning
        {
            get
            {
                Behaviour b = this as Behaviour;
                return !m_destroyed && m_gameObject.activeInHierarchy && (b == null || b.enabled);
            }
        }

        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Invoke("Awake");
            }
            Behaviour b = this as Behaviour;
            if (!m_destroyed && !m_onEnabled && (b == null || b.enabled))
            {
                m_onEnabled = true;
                Invoke("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (m_onEnabled)
            {
                m_onEnabled = false;
                Invoke("OnDisable");
            }
        }

        /// <summary>
        /// Calls the named method of the most derived type that has it, public or not; an
        /// exception is logged and the game goes on, as in the engine.
        /// </summary>
        internal void Invoke(string method, params object[] args)
        {
            MethodInfo m = FindMethod(GetType(), method, args.Length);
            if (m == null)
                return;
            try
            {
                m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string method, int argCount)
        {
            string key = type.FullName + "." + method + "/" + argCount;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_methods[key] = found;
            return found;
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (value && m_gameObject.m_activeState)
                    Activate();
                else if (!value)
                    Deactivate();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return IsRunning; }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        /// <summary>
        /// Runs the routine to its next yield; a yielded WWW is waited for first. False when done.
        /// </summary>
        internal bool Step()
        {
            // Only a WWW is waited for; any other yielded value, a WaitForSeconds or a nested
            // Coroutine included, waits just one frame here, where Unity waits for the time or for
            // that routine.
            WWW www = m_routine.Current as WWW;
            if (www != null)
                www.Wait();
            try
            {
                return m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs at once to the first yield; then once a frame after Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (c.Step())
                EngineLoop.AddCoroutine(c);
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            // The local position is kept, so the world position moves with the new parent; Unity's
            // parent setter keeps the world position instead.
            set { Attach(value); }
        }

        public Vector3 position
        {
            // Only the parents' offsets are added; Unity's world position also applies the
            // parents' rotation and scale.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        /// <summary>
        /// A direct child of that name, inactive ones too.
        /// </summary>
        public Transform Find(string name)
        {
            // Matches a direct child's exact name only; Unity's Find also takes a path such as
            // "a/b".
            return m_children.Find(c => c.name == name);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings();
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        /// <summary>
        /// Walks the children by index, so a child destroyed meanwhile makes it skip one.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_children.Count; i++)
                yield return m_children[i];
        }

        private List<Transform> Siblings()
        {
            return m_parent != null ? m_parent.m_children : EngineLoop.s_roots;
        }

        internal void Detach()
        {
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            else
                EngineLoop.s_roots.Remove(this);
        }

        internal void Attach(Transform newParent, bool refresh = true)
        {
            if (m_parent == newParent && Siblings().Contains(this))
                return;
            Detach();
            m_parent = newParent;
            Siblings().Add(this);
            if (refresh)
                EngineLoop.Refresh(gameObject);
        }
    }
}
