// Stand-in for Unity's UnityEngine.WrapMode.
namespace UnityEngine
{
	public enum WrapMode
	{
	}
}
