// Stand-in for UnityEngine's AudioClip and AudioSource (engine stub: silent, timed by the simulated clock).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip()
        {
        }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Playing from Play() until the clip's length has passed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double endTime = -1.0;

        public void Play()
        {
            endTime = clip == null ? -1.0 : Simulation.now + clip.length;
        }

        public void Stop() => endTime = -1.0;

        public bool isPlaying => Simulation.now < endTime - 1e-4;
    }
}
