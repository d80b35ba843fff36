// Stand-in for Unity's UnityEngine.ShadowResolution.
namespace UnityEngine
{
	public enum ShadowResolution { Low, Medium, High, VeryHigh }
}
