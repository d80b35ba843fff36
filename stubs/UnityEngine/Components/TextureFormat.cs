// Stand-in for Unity's UnityEngine.TextureFormat.
namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
}
