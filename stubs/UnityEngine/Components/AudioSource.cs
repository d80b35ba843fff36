// Stand-in for Unity's UnityEngine.AudioSource.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
	}
}
