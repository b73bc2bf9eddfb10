// Stands in for the Unity engine: Animation (keeps clips and states; playing advances state time, nothing is rendered).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable, IEngineTick
	{
		private List<AnimationState> m_States = new List<AnimationState>();
		private List<string> m_Queued = new List<string>();

		// The default clip is one of the component's states, as in Unity.
		private AnimationClip m_Clip;
		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; if ((object)value != null && Find(value.name) == null) AddClip(value, value.name); }
		}
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }

		public bool isPlaying
		{
			get { foreach (AnimationState s in m_States) if (s.enabled) return true; return false; }
		}

		public AnimationState this[string name] { get { return Find(name); } }

		private AnimationState Find(string name)
		{
			foreach (AnimationState s in m_States) if (s.name == name) return s;
			return null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = Find(newName);
			if (s == null) { s = new AnimationState(); s.name = newName; m_States.Add(s); }
			s.clip = clip;
			s.length = (object)clip != null ? clip.length : 0f;
		}

		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.enabled; }

		public bool Play()
		{
			if ((object)clip == null) return false;
			if (Find(clip.name) == null) AddClip(clip, clip.name);
			return Play(clip.name);
		}

		// Starts the state from its beginning and stops the others on its layer; false if there is no such state.
		private bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null) return false;
			foreach (AnimationState o in m_States) if (o != s && o.layer == s.layer) o.enabled = false;
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		// CompleteOthers: starts once nothing else plays.
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation);
			else m_Queued.Add(animation);
			return Find(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; }
			m_Queued.Clear();
		}

		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }

		public void SyncLayer(int layer) { }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		// Advances playing states by the frame's time; a Once/Default state stops at its end.
		void IEngineTick.Tick()
		{
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time >= s.length && (mode == WrapMode.Once || mode == WrapMode.Default))
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
			if (m_Queued.Count > 0 && !isPlaying)
			{
				string next = m_Queued[0];
				m_Queued.RemoveAt(0);
				Play(next);
			}
		}
	}
}
