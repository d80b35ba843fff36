// Stand-in for Unity's UnityEngine.ShadowQuality.
namespace UnityEngine
{
	public enum ShadowQuality
	{
	}
}
