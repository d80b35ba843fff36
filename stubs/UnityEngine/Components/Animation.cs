// Stand-in for Unity's UnityEngine.Animation.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
