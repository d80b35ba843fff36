// Stand-in for Unity's legacy UnityEngine.Animation: keeps its clips as states and plays them over game time
// (nothing is moved).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> m_States = new List<AnimationState>();
		private AnimationClip m_Clip;

		// The default clip.
		public AnimationClip clip
		{
			get { return m_Clip; }
			set
			{
				m_Clip = value;
				if (value != null && this[value.name] == null) AddClip(value, value.name);
			}
		}

		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }

		public bool isPlaying { get { return m_States.Exists(s => s.playing); } }

		// Whether the default clip starts by itself (nothing starts by itself here).
		public bool playAutomatically { get; set; } = true;

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState(clip, newName));
		}

		public bool Play()
		{
			return m_Clip != null && Play(m_Clip.name);
		}

		public bool Play(PlayMode mode)
		{
			return m_Clip != null && Play(m_Clip.name, mode);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		// Starts the state from its beginning, stopping the others.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			Stop();
			state.enabled = true;
			state.time = 0f;
			return true;
		}

		// PlayNow starts the state at once, beside the others; CompleteOthers starts it when they end.
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState state = this[animation];
			if (state == null) return null;
			float wait = 0f;
			if (queue == QueueMode.CompleteOthers)
				foreach (AnimationState s in m_States) if (s != state && s.playing) wait = Mathf.Max(wait, s.length - s.time);
			state.enabled = true;
			state.time = -wait;
			return state;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States) s.enabled = false;
		}

		// Applies the current state to the object: nothing is animated here.
		public void Sample() { }

		public IEnumerator GetEnumerator()
		{
			return m_States.GetEnumerator();
		}
	}
}
