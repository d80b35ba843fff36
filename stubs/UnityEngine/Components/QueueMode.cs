// Stand-in for Unity's UnityEngine.QueueMode: when Animation.PlayQueued starts its clip.
namespace UnityEngine
{
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
}
