// Stand-in for the UnityEngine engine API (ParticleSystem): keeps its settings, emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10f;
        public Color startColor = Color.white;
        public float startLifetime = 5f;

        public void Play() { }
    }
}
