// Stand-in for the UnityEngine engine API (TextAsset): a named text asset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
	}
}
