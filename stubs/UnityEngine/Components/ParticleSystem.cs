// Stand-in for Unity's UnityEngine.ParticleSystem.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
	}
}
