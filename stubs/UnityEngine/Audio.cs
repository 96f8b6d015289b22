// Stand-in for the UnityEngine engine API (AudioSource, AudioClip, AudioListener, AudioSettings, FFTWindow): plays nothing; a source is playing for its clip's length of game time.
namespace UnityEngine
{
    public enum FFTWindow { BlackmanHarris = 5 }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;

        internal AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        float startedAt = -1f;   // game time the clip (re)started from its beginning
        float pausedAt = -1f;    // position in the clip when paused

        public bool isPlaying
        {
            get { return startedAt >= 0f && clip != null && (loop || Time.time - startedAt < clip.length); }
        }

        // Play resumes after Pause, otherwise starts the clip from its beginning.
        public void Play()
        {
            if (clip == null) return;
            startedAt = Time.time - (pausedAt >= 0f ? pausedAt : 0f);
            pausedAt = -1f;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            pausedAt = Time.time - startedAt;
            startedAt = -1f;
        }

        public void Stop() { startedAt = -1f; pausedAt = -1f; }

        // Silence: every sample is zero.
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            System.Array.Clear(samples, 0, samples.Length);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class AudioSettings
    {
        public static int outputSampleRate { get { return 44100; } }
    }
}
