// Stand-in for the UnityEngine engine API (MovieTexture): shows nothing; plays for its duration of game time (a placeholder lasts one second).
namespace UnityEngine
{
    public class MovieTexture : Texture
    {
        public bool loop;
        public float duration = 1f;
        float startedAt = -1f;

        internal MovieTexture() { }

        public bool isPlaying { get { return startedAt >= 0f && (loop || Time.time - startedAt < duration); } }

        public void Play() { if (!isPlaying) startedAt = Time.time; }
        public void Stop() { startedAt = -1f; }
    }
}
