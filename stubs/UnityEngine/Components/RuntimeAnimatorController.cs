// Stand-in for Unity's UnityEngine.RuntimeAnimatorController: the state machine asset of an Animator.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}
}
