// Stand-in for Unity's UnityEngine.AudioClip.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
