// Stand-in for the UnityEngine engine API (Texture, Texture2D, RenderTexture, Cubemap): blank placeholders, no pixels drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public class RenderTexture : Texture
    {
        public bool isPowerOfTwo;
        public bool isCubemap;
        public bool useMipMap;

        public RenderTexture(int width, int height, int depth) { }
    }

    public class Cubemap : Texture
    {
        internal Cubemap() { }
    }
}
