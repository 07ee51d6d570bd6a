// Stand-in for the Unity engine's player loop: the host and the tests run frames through it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const float FrameTime = 1f / 30f;

        internal static List<Transform> s_roots = new List<Transform>();
        private static List<Object> s_destroyLater = new List<Object>();
        private static List<Coroutine> s_coroutines = new List<Coroutine>();
        private static double s_fixedTime;

        /// <summary>
        /// Set by Application.Quit; the host's loop ends on it.
        /// </summary>
        public static bool Quitting { get; private set; }

        /// <summary>
        /// Runs frames covering that much game time.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !Quitting; i++)
                Frame();
        }

        public static void Frame()
        {
            // Every frame counts as exactly 1/30 s of game time, however long it really takes; in
            // Unity deltaTime is measured.
            Time.deltaTime = FrameTime;
            foreach (Behaviour b in Running())
                EnsureStarted(b);

            s_fixedTime += FrameTime;
            while (s_fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                s_fixedTime -= Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            Send("Update");
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                // A coroutine is dropped as soon as its owner is disabled or inactive; Unity stops
                // coroutines when the object is deactivated but keeps them running when only the
                // script is disabled.
                if (!c.m_owner.IsRunning || !c.Step())
                    s_coroutines.Remove(c);
            }
            Send("LateUpdate");
            Send("OnGUI");

            Object[] doomed = s_destroyLater.ToArray();
            s_destroyLater.Clear();
            foreach (Object o in doomed)
                Object.DestroyImmediate(o);
        }

        /// <summary>
        /// Destroys every object, so that a new scene starts from nothing.
        /// </summary>
        public static void Clear()
        {
            foreach (Transform t in s_roots.ToArray())
                Object.DestroyImmediate(t.gameObject);
            s_destroyLater.Clear();
            s_coroutines.Clear();
            Application.s_logCallback = null;
            Quitting = false;
        }

        internal static void Quit()
        {
            Send("OnApplicationQuit");
            Quitting = true;
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj && !s_destroyLater.Contains(obj))
                s_destroyLater.Add(obj);
        }

        internal static void AddCoroutine(Coroutine c)
        {
            s_coroutines.Add(c);
        }

        /// <summary>
        /// Tells the components of go and of its children whether they became active or inactive.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            bool active = go.activeInHierarchy;
            if (active != go.m_activeState)
            {
                go.m_activeState = active;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c.m_destroyed)
                        continue;
                    if (active)
                        c.Activate();
                    else
                        c.Deactivate();
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                Refresh(child.gameObject);
        }

        /// <summary>
        /// Every object, depth first in hierarchy order.
        /// </summary>
        internal static List<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (Transform t in s_roots.ToArray())
                Walk(t, all);
            return all;
        }

        private static void Walk(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.m_children)
                Walk(child, all);
        }

        private static List<Behaviour> Running()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_components)
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled)
                        list.Add(b);
                }
            }
            return list;
        }

        private static void EnsureStarted(Behaviour b)
        {
            if (!b.m_started && b.IsRunning)
            {
                b.m_started = true;
                b.Invoke("Start");
            }
        }

        private static void Send(string method)
        {
            foreach (Behaviour b in Running())
            {
                EnsureStarted(b);
                if (b.IsRunning)
                    b.Invoke(method);
            }
        }
    }
}
