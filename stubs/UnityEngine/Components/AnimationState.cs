// Stand-in for Unity's UnityEngine.AnimationState.
namespace UnityEngine
{
	public class AnimationState
	{
	}
}
