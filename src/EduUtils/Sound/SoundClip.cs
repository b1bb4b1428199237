using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// An AudioClip registered with the SoundManager; it gets an AudioSource when first played,
    /// and a new one if CleanUp or a scene load freed the old.
    /// </summary>
    public class SoundClip : AudibleSound
    {
        private SoundManager _manager;
        private AudioClip _clip;
        private AudioSource _source;

        internal SoundClip(SoundManager manager, AudioClip clip)
        {
            _manager = manager;
            _clip = clip;
        }

        /// <summary>
        /// The AudioClip's name.
        /// </summary>
        public string Name
        {
            get { return _clip.name; }
        }

        internal bool IsPlaying
        {
            get { return _source != null && _source.isPlaying; }
        }

        public override void Play()
        {
            if (_source == null)
            {
                _source = _manager.CreateSource(this);
                _source.clip = _clip;
            }
            _source.Play();
        }

        internal void Stop()
        {
            if (_source != null)
            {
                _source.Stop();
            }
        }

        /// <summary>
        /// Destroys the AudioSource; a later Play gets a new one.
        /// </summary>
        internal void Free()
        {
            if (_source != null)
            {
                Object.Destroy(_source);
            }
            _source = null;
        }
    }
}
