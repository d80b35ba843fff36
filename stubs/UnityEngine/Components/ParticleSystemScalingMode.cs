// Stand-in for Unity's UnityEngine.ParticleSystemScalingMode.
namespace UnityEngine
{
	public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
}
