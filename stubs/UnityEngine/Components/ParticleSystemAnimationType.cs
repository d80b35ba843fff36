// Stand-in for Unity's UnityEngine.ParticleSystemAnimationType.
namespace UnityEngine
{
	public enum ParticleSystemAnimationType { WholeSheet, SingleRow }
}
