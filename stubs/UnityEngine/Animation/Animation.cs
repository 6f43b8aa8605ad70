// Stand-in for the legacy Animation component: named states with lengths whose time advances while
// they play. Clips come from assets that are not here, so a state asked for by name without a clip is
// made on the spot with zero length: a UI transition then ends at once. A clip's events (what the clip
// asset held) call their function on the animated object, as SendMessage, when its time passes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		/// <summary>Read-only in Unity; settable here so that a harness can give a clip the length its asset had.</summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { m_events.Add(evt); }
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public class TrackedReference
	{
		protected virtual bool Alive { get { return true; } }
		static bool IsNull(TrackedReference r) { return ReferenceEquals(r, null) || !r.Alive; }
		public static bool operator ==(TrackedReference x, TrackedReference y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(TrackedReference x, TrackedReference y) { return !(x == y); }
		public static implicit operator bool(TrackedReference exists) { return !IsNull(exists); }
		public override bool Equals(object o) { return o is TrackedReference t && this == t; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
	}

	[Serializable]
	public sealed class AnimationState : TrackedReference
	{
		internal Animation m_animation;
		internal AnimationClip m_clip;
		internal bool m_playing;
		bool m_wrapSet;
		WrapMode m_wrap;

		protected override bool Alive { get { return m_animation != null; } }
		public string name { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public bool enabled { get { return m_playing; } set { m_playing = value; } }
		public float length { get { return m_clip != null ? m_clip.length : 0f; } }
		public WrapMode wrapMode
		{
			get { return m_wrapSet ? m_wrap : m_clip != null && m_clip.wrapMode != WrapMode.Default ? m_clip.wrapMode : m_animation != null ? m_animation.wrapMode : WrapMode.Default; }
			set { m_wrap = value; m_wrapSet = true; }
		}
		internal bool Loops { get { WrapMode w = wrapMode; return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever; } }
		internal bool Running { get { return m_playing && (length > 0f || Loops); } }

		internal void Tick(float dt)
		{
			if (!m_playing) return;
			float from = time;
			time += dt * speed;
			bool end = !Loops && time >= length;
			if (m_clip != null)
				foreach (AnimationEvent e in m_clip.m_events.ToArray())
					if (e.time >= from && (e.time < time || end)) m_animation.gameObject.SendMessage(e.functionName);
			if (end) { m_playing = false; time = 0f; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_states = new List<AnimationState>();

		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name] { get { return State(name); } }
		AnimationState Find(string name) { return m_states.Find(s => s.name == name); }
		AnimationState State(string name)
		{
			AnimationState s = Find(name);
			// A name with no state gets a new state here, holding an empty clip of zero length,
			// where Unity's indexer gives null for an unknown name.
			if (s == null) m_states.Add(s = new AnimationState { name = name, m_animation = this, m_clip = new AnimationClip { name = name } });
			return s;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = State(newName);
			s.m_clip = clip;
		}
		public AnimationClip GetClip(string name) { return Find(name)?.m_clip; }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation);
			foreach (AnimationState o in m_states) if (o != s) { o.m_playing = false; o.time = 0f; }
			if (!s.m_playing) s.time = 0f;
			s.m_playing = true;
			// Always true in this stub, even for a name that had no clip, where Unity returns
			// false and plays nothing when the animation cannot be played.
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_states) { s.m_playing = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = Find(name); if (s != null) { s.m_playing = false; s.time = 0f; } }
		public bool isPlaying { get { return m_states.Exists(s => s.Running); } }
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.Running; }
		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

		internal static void TickAll(float dt)
		{
			foreach (Component c in Runtime.ActiveComponents(typeof(Animation)))
				if (((Animation)c).enabled) foreach (AnimationState s in ((Animation)c).m_states.ToArray()) s.Tick(dt);
		}
	}
}
