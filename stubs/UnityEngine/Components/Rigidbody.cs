// Stand-in for Unity's UnityEngine.Rigidbody.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
	}
}
