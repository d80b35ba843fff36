// Stand-in for Unity's UnityEngine.Font.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
