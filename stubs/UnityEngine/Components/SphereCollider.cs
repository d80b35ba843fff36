// Stand-in for Unity's UnityEngine.SphereCollider.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
	}
}
