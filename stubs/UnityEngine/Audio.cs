// Part of the stand-in for the Unity engine (this project's own code, not Unity's): AudioSource, which records what plays instead of sounding.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays nothing: Play records the clip's name in PlayedLog.
    /// </summary>
    public class AudioSource : Behaviour
    {
        /// <summary>Names of the clips started by Play on any source, oldest first.</summary>
        public static readonly List<string> PlayedLog = new List<string>();

        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;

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

        /// <summary>(Re)starts the clip; with no clip, or on a disabled/inactive source, nothing plays.</summary>
        public void Play()
        {
            if (m_Clip == null)
                return;
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            PlayedLog.Add(m_Clip.name);
        }
    }
}
