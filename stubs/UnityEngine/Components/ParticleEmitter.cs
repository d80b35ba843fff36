// Stand-in for Unity's UnityEngine.ParticleEmitter.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
	}
}
