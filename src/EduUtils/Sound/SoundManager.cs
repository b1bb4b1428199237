using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Plays the game's sounds on AudioSources of a "SoundManager" object in the scene, made
    /// again when a scene load destroyed it.
    /// </summary>
    public class SoundManager
    {
        private static SoundManager _instance;

        private List<SoundClip> _clips = new List<SoundClip>();
        private GameObject _holder;

        public static SoundManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new SoundManager();
            }
            return _instance;
        }

        /// <summary>
        /// Stops and forgets every sound; the next getInstance starts empty.
        /// </summary>
        public static void reset()
        {
            if (_instance != null)
            {
                _instance.StopAll();
                if (_instance._holder != null)
                {
                    Object.Destroy(_instance._holder);
                }
            }
            _instance = null;
        }

        /// <summary>
        /// The group only labels the clip here.
        /// </summary>
        public SoundClip addSound(AudioClip clip, string group)
        {
            SoundClip soundClip = new SoundClip(this, clip);
            _clips.Add(soundClip);
            return soundClip;
        }

        public List<SoundClip> addSounds(AudioClip[] clips, string group)
        {
            List<SoundClip> result = new List<SoundClip>();
            if (clips != null)
            {
                foreach (AudioClip clip in clips)
                {
                    result.Add(addSound(clip, group));
                }
            }
            return result;
        }

        public void Play(SoundClip clip)
        {
            if (clip != null)
            {
                clip.Play();
            }
        }

        public bool IsPlaying(SoundClip clip)
        {
            return clip != null && clip.IsPlaying;
        }

        public void StopAll()
        {
            foreach (SoundClip clip in _clips)
            {
                clip.Stop();
            }
        }

        /// <summary>
        /// Forgets every clip that is not playing and frees its AudioSource.
        /// </summary>
        public void CleanUp()
        {
            foreach (SoundClip clip in _clips.FindAll(c => !c.IsPlaying))
            {
                clip.Free();
                _clips.Remove(clip);
            }
        }

        /// <summary>
        /// A new AudioSource for clip, which is known again if CleanUp had forgotten it.
        /// </summary>
        internal AudioSource CreateSource(SoundClip clip)
        {
            if (!_clips.Contains(clip))
            {
                _clips.Add(clip);
            }
            if (_holder == null)
            {
                _holder = new GameObject("SoundManager");
            }
            return _holder.AddComponent<AudioSource>();
        }
    }
}
