// Stand-in for the UnityEngine engine API (LayerMask): a bit mask of layers.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }
}
