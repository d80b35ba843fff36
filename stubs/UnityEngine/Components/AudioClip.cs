// Stand-in for Unity's UnityEngine.AudioClip: a named sound of some length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
}
