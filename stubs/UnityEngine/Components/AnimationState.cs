// Stand-in for Unity's UnityEngine.AnimationState: one clip of an Animation and its play time (in game time).
namespace UnityEngine
{
	public class AnimationState
	{
		private float m_StartTime;

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
		}

		public AnimationClip clip { get; private set; }

		public string name { get; set; }

		public WrapMode wrapMode { get; set; }

		public bool enabled { get; set; }

		public float speed { get; set; } = 1f;

		public float length { get { return clip.length; } }

		public float time
		{
			get { return enabled ? (Time.time - m_StartTime) * speed : 0f; }
			set { m_StartTime = Time.time - (speed != 0f ? value / speed : 0f); }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		// Looping clips play until stopped, the others until their end.
		internal bool playing
		{
			get { return enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || time < length); }
		}
	}
}
