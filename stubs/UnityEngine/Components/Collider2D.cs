// Stand-in for Unity's UnityEngine.Collider2D.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}
}
