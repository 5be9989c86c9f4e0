/*
 * Plays named clips from the SoundAsset through two AudioSources on this object: the first for
 * looping clips, the second for one-shots. PlaySound only queues matching entries, and the next
 * Update drains the queue onto the sources. Init copies every SoundAsset entry into AllClips, so
 * PlaySound finds nothing until Init has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using BDFramework.Asset;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏声音
    /// </summary>
    public class GameSound : MonoBehaviour
    {
        private AudioSource MusicAudioPlay;
        private AudioSource SoundAudioPlay;
        private List<Asset.SoundItem> AllClips;
        private List<Asset.SoundItem> SingalPlay;
        private List<Asset.SoundItem> LoopPlay;
        private AudioSource[] AudioSources;
        private bool IsMuteSound;
        private float Volume;
        private void Awake()
        {
            Sound.I = this;
            // The object needs at least two AudioSource components, or the index below throws.
            AudioSources = GetComponents<AudioSource>();
            MusicAudioPlay = AudioSources[0];
            SoundAudioPlay = AudioSources[1];
            SingalPlay = new List<SoundItem>();
            LoopPlay = new List<SoundItem>();
            AllClips = new List<SoundItem>();
            IsMuteSound = false;
            Volume = 0.8f;
        }
        private void Start()
        {

        }

        private void Update()
        {
            // Each source holds one clip, so when several clips queue in one frame, the backwards
            // drain plays the earliest one last. Queueing A and then B for the sound source leaves
            // A playing.
            if (null != SingalPlay && SingalPlay.Count > 0)
            {
                for (int i = SingalPlay.Count - 1; i >= 0; --i)
                {
                    var sound = SingalPlay[i];
                    // The Loop flag alone picks the source; AudioSource.loop is not set here.
                    if (sound.Loop)
                    {
                        MusicAudioPlay.clip = sound.SoundtemOb;
                        MusicAudioPlay.Play();
                        SingalPlay.RemoveAt(i);
                    }
                    else
                    {
                        SoundAudioPlay.clip = sound.SoundtemOb;
                        SoundAudioPlay.Play();
                        SingalPlay.RemoveAt(i);
                    }
                }
            }
        }
        public void Init()
        {
            var soundAsset = Assett.I.GetAsset<SoundAsset>("SoundAsset");
            foreach (var item in soundAsset.m_Assets)
            {
                AllClips.Add(item);
            }
            Debug.Log(">>>>：GameSound Init()");
        }


        public void PlaySound(string soundName)
        {
            foreach (var item in AllClips)
            {
                // Every entry with a matching name is queued; an unknown name queues nothing.
                if (item.m_SoundItemName.Equals(soundName))
                {
                    SingalPlay.Add(item);
                }
            }
        }
        public void MuteGameSound(bool mute)
        {
            IsMuteSound = mute;
            // Unmuting restores 0.8, not any earlier volume.
            Volume = mute ? 0f : 0.8f;
            MusicAudioPlay.volume = Volume;
            SoundAudioPlay.volume = Volume;
        }
    }
}
