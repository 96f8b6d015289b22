// Stand-in for the UnityEngine engine API (GUIText): keeps its text, draws nothing.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text = "";
    }
}
