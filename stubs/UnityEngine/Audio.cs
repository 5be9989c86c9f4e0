// Part of the stand-in for the Unity engine (this project's own code, not Unity's): AudioSource, which records what plays instead of sounding.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays nothing: Play records the clip's name in PlayedLog (and marks the source as playing
    /// until Stop or Pause). There is no clip length here, so a started clip counts as playing until stopped.
    /// </summary>
    public class AudioSource : Behaviour
    {
        /// <summary>Names of the clips started by Play on any source, oldest first.</summary>
        public static readonly List<string> PlayedLog = new List<string>();

        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [System.NonSerialized] private bool m_Playing;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        /// <summary>Clamped to [0, 1].</summary>
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }

        public bool isPlaying { get { return m_Playing && m_Clip != null; } }

        /// <summary>(Re)starts the clip; with no clip, or on a disabled/inactive source, nothing plays.</summary>
        public void Play()
        {
            if (m_Clip == null)
            {
                m_Playing = false;
                return;
            }
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_Playing = true;
            PlayedLog.Add(m_Clip.name);
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void Pause()
        {
            m_Playing = false;
        }
    }
}
