// Stand-in for the UnityEngine engine API (Mesh, MeshFilter): a named placeholder mesh and the filter that holds it.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }
}
