// Stand-in for Unity audio: AudioSource records what it plays (Engine.PlayedClips) and answers isPlaying
// from the clip's length; AudioClip, AudioListener and AudioSettings hold values. No sound is made.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioListener : Behaviour { }

	public static class AudioSettings
	{
		/// <summary>The audio clock follows the fixed-step game clock.</summary>
		public static double dspTime { get { return Time.realtimeSinceStartup; } }
	}

	public class AudioSource : Behaviour
	{
		double m_start;
		bool m_playing, m_paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float pan { get; set; }
		public bool loop { get; set; }
		public int priority { get; set; } = 128;
		public int timeSamples { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }

		public void Play() { PlayScheduled(AudioSettings.dspTime); }
		public void PlayScheduled(double time)
		{
			m_start = time;
			m_playing = true;
			m_paused = false;
			Engine.PlayedClips.Add(clip != null ? clip.name : "(no clip)");
		}
		public void Pause() { if (m_playing) m_paused = true; }
		public void Stop() { m_playing = m_paused = false; }
		public bool isPlaying
		{
			get
			{
				if (!m_playing || m_paused) return false;
				if (loop) return true;
				float len = clip != null ? clip.length / System.Math.Max(0.01f, System.Math.Abs(pitch)) : 0f;
				return AudioSettings.dspTime - m_start < len;
			}
		}
	}
}
