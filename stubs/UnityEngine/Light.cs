// Stand-in for the UnityEngine engine API (Light): keeps its values, lights nothing.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
    }
}
