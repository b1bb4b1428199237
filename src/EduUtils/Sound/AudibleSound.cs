namespace EduUtils.Sound
{
    /// <summary>
    /// Anything that can be played.
    /// </summary>
    public abstract class AudibleSound
    {
        public abstract void Play();
    }
}
