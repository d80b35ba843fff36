// Stand-in for Unity's UnityEngine.AudioSource: keeps its clip and settings and play state; no sound is made.
// A clip that is not looped counts as playing for its length (in game time).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private float m_StartTime;
		private bool m_Playing;
		private float m_Volume = 1f;

		public AudioClip clip { get; set; }

		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

		public float pitch { get; set; } = 1f;

		public bool mute { get; set; }

		public bool loop { get; set; }

		public bool playOnAwake { get; set; } = true;

		public AudioRolloffMode rolloffMode { get; set; }

		public float minDistance { get; set; } = 1f;

		public float maxDistance { get; set; } = 500f;

		public bool isPlaying
		{
			get { return m_Playing && clip != null && (loop || (Time.time - m_StartTime) * Mathf.Abs(pitch) < clip.length); }
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void Pause()
		{
			m_Playing = false;
		}
	}
}
