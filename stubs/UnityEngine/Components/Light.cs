// Stand-in for Unity's UnityEngine.Light.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
