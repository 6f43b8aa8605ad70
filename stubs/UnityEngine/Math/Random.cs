// Stand-in for UnityEngine.Random: one seeded xorshift128 sequence, so a run (and a map made from a seed)
// repeats exactly. It is not Unity's own sequence, so maps differ from the device's.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static uint s_X, s_Y, s_Z, s_W;

		static Random() { seed = 0; }

		/// <summary>Setting it restarts the sequence; reading gives the last seed set.</summary>
		public static int seed
		{
			get { return s_Seed; }
			set {
				s_Seed = value;
				// Spread the seed over the four words (each step is a bijection, so no word stays zero for long).
				uint s = (uint)value;
				s_X = s = s * 1812433253u + 1u;
				s_Y = s = s * 1812433253u + 1u;
				s_Z = s = s * 1812433253u + 1u;
				s_W = s * 1812433253u + 1u;
				if ((s_X | s_Y | s_Z | s_W) == 0) s_W = 1u;
			}
		}

		static uint Next()
		{
			uint t = s_X ^ (s_X << 11);
			s_X = s_Y; s_Y = s_Z; s_Z = s_W;
			s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
			return s_W;
		}

		/// <summary>0..1, both ends included.</summary>
		public static float value { get { return (Next() & 0x7FFFFF) / (float)0x7FFFFF; } }

		/// <summary>min..max, both ends included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>min up to but not including max (min when they are equal; counts down when max is below min).</summary>
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)(min + Next() % (uint)((long)max - min));
			return (int)(min - Next() % (uint)((long)min - max));
		}

		public static Vector3 insideUnitSphere
		{
			get {
				Vector3 v;
				do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get {
				Vector2 v;
				do { v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
