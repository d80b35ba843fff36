// Stand-in for Unity's UnityEngine.AnimationClip.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}
}
