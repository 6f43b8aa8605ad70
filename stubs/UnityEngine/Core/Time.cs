// Stand-in for UnityEngine.Time: a fixed step of 1/30 s per frame, so that runs repeat exactly.
namespace UnityEngine
{
	public static class Time
	{
		static int s_frame;

		public static float deltaTime { get { return 1f / 30f; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get { return (float)(s_frame / 30.0); } }
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get { return s_frame; } }

		internal static void Advance() { s_frame++; }
		internal static void Reset() { s_frame = 0; }
	}
}
