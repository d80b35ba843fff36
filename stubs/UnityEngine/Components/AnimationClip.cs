// Stand-in for Unity's UnityEngine.AnimationClip: a named animation of some length.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }

		public WrapMode wrapMode { get; set; }
	}
}
