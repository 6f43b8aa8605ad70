// Stand-in for the Kii Cloud SDK's Unity plumbing (namespace KiiUnitySDK): the SDK answers its
// asynchronous calls on the main thread, on a later frame. Here a call is queued and run by a
// hidden MonoBehaviour, on a DontDestroyOnLoad object made on first use, in its Update of the
// next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace KiiUnitySDK
{
	public class KiiAsyncPump : MonoBehaviour
	{
		struct Call
		{
			public int frame;
			public Action run;
		}

		static readonly List<Call> s_Queue = new List<Call>();
		static KiiAsyncPump s_Pump;

		/// <summary>Runs the call in the first frame after this one. Calls still queued when the pump
		/// was destroyed (the engine was reset) are dropped with it.</summary>
		internal static void Post(Action run)
		{
			if (s_Pump == null)
			{
				s_Queue.Clear();
				GameObject go = new GameObject("KiiAsyncPump");
				DontDestroyOnLoad(go);
				s_Pump = go.AddComponent<KiiAsyncPump>();
			}
			s_Queue.Add(new Call { frame = Time.frameCount, run = run });
		}

		void Update()
		{
			int now = Time.frameCount;
			List<Call> due = s_Queue.FindAll(c => c.frame != now);
			s_Queue.RemoveAll(c => c.frame != now);
			foreach (Call c in due)
			{
				try { c.run(); }
				catch (Exception e) { Debug.LogError(e.ToString()); }
			}
		}
	}
}
