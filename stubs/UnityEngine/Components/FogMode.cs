// Stand-in for Unity's UnityEngine.FogMode.
namespace UnityEngine
{
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
}
