// Stand-in for Unity's UnityEngine.ParticleAnimator.
namespace UnityEngine
{
	public class ParticleAnimator : Component
	{
	}
}
