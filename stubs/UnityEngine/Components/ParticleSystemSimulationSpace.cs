// Stand-in for Unity's UnityEngine.ParticleSystemSimulationSpace.
namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local, World }
}
