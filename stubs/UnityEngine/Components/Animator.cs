// Stand-in for Unity's UnityEngine.Animator.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
	}
}
