// Stand-in for Unity's UnityEngine.ShadowQuality.
namespace UnityEngine
{
	public enum ShadowQuality { Disable, HardOnly, All }
}
