// Stand-in for the UnityEngine engine API (RenderSettings): scene render values kept, nothing drawn.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Material skybox = new Material(Shader.Find("RenderFX/Skybox")) { name = "Skybox" };
    }
}
