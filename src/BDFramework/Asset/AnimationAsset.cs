/*
 * Serializable list of named AnimationClip entries stored in a ScriptableObject asset; each entry
 * pairs a name string with one clip.
 */
using System.Collections.Generic;
using UnityEngine;



namespace BDFramework.Asset
{
    [System.Serializable]
    public class AnimationItem
    {
        public string m_AnimationName;

        public AnimationClip AnimationOb;

    }

    public class AnimationAsset : ScriptableObject
    {
        [SerializeField]
        public List<AnimationItem> m_Assets = new List<AnimationItem>();

    }
}
