// Stand-in for Unity's UnityEngine.RuntimeAnimatorController.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}
}
