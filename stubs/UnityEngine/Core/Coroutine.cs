// Stand-in for Unity's yield instructions: Coroutine, WaitForSeconds and AsyncOperation (scene loads).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal object m_wait;
		internal float m_until;
		internal bool m_done;
		internal int m_frame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done, m_additive;
		internal float m_progress;
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_progress; } }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
	}
}
