// Stand-in for the UnityEngine engine API (Renderer, MeshRenderer, SkinnedMeshRenderer): keeps its materials and values, draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        Material[] shared = new Material[0];
        Material[] instances;

        public Material[] sharedMaterials
        {
            get { return (Material[])(instances ?? shared).Clone(); }
            set { shared = value ?? new Material[0]; instances = null; }
        }

        // As in the engine, reading materials gives this renderer its own copies, named "<name> (Instance)".
        public Material[] materials
        {
            get
            {
                if (instances == null)
                {
                    instances = new Material[shared.Length];
                    for (int i = 0; i < shared.Length; i++)
                        instances[i] = shared[i] == null ? null : shared[i].Instance();
                }
                return (Material[])instances.Clone();
            }
            set { shared = value ?? new Material[0]; instances = (Material[])shared.Clone(); }
        }

        public Material material
        {
            get
            {
                if (shared.Length == 0) sharedMaterials = new Material[] { new Material(Shader.Find("Diffuse")) };
                return materials[0];
            }
        }

        // A unit box through the object's transform.
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Collider.WorldScale(transform)); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        float[] weights = new float[0];

        public void SetBlendShapeWeight(int index, float value)
        {
            if (index >= weights.Length) System.Array.Resize(ref weights, index + 1);
            weights[index] = value;
        }
    }
}
