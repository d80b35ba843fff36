// Stand-in for Unity's UnityEngine.Collision.
namespace UnityEngine
{
	public class Collision
	{
	}
}
