// Stand-in for the Unity engine's built-in components: Animation counts its clips in game time;
// there is no renderer and no sound device, so cameras, colliders and audio only keep their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default,
        Loop
    }

    public enum QueueMode
    {
        PlayNow
    }

    [Serializable]
    public sealed class AnimationState
    {
        public string name;
        public float length;
        public WrapMode wrapMode;
        internal float time;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        private List<AnimationState> m_states = new List<AnimationState>();

        /// <summary>
        /// Adds a named clip that plays for length seconds.
        /// </summary>
        public void AddClip(string name, float length)
        {
            m_states.Add(new AnimationState { name = name, length = length });
        }

        public AnimationState this[string name]
        {
            get { return m_states.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return m_states.Exists(s => s.playing); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }

        /// <summary>
        /// Stops the other clips and plays this one from its start; an inactive object plays
        /// nothing.
        /// </summary>
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null || !isActiveAndEnabled)
                return false;
            Stop();
            s.time = 0f;
            s.playing = true;
            return true;
        }

        public AnimationState PlayQueued(string name, QueueMode mode)
        {
            return Play(name) ? this[name] : null;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_states)
                s.playing = false;
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
                s.playing = false;
        }

        private void Update()
        {
            foreach (AnimationState s in m_states)
            {
                if (!s.playing)
                    continue;
                s.time += Time.deltaTime;
                if (s.wrapMode != WrapMode.Loop && s.time >= s.length)
                    s.playing = false;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Collider2D : Behaviour
    {
        public Bounds bounds;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize = 1f;

        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                Object[] cameras = FindObjectsOfType(typeof(Camera));
                return cameras.Length > 0 ? (Camera)cameras[0] : null;
            }
        }

        /// <summary>
        /// For an orthographic camera looking at its transform's position.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelWidth = Screen.width * rect.width;
            float pixelHeight = Screen.height * rect.height;
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * pixelWidth / pixelHeight;
            Vector3 d = position - transform.position;
            return new Vector3(Screen.width * rect.x + (d.x / halfWidth + 1f) * 0.5f * pixelWidth,
                Screen.height * rect.y + (d.y / halfHeight + 1f) * 0.5f * pixelHeight, d.z);
        }
    }
}
