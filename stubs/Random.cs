// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// a seeded random number source on top of System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random source = new System.Random(0);

		// Setting the seed restarts the sequence.
		public static int seed
		{
			set { source = new System.Random(value); }
		}

		// A float from 0 to 1, both ends included.
		public static float value
		{
			get { return source.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
		}

		// A float from min to max, both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// An int from min up to but not including max; min when the two are equal.
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			if (max < min)
			{
				return source.Next(max + 1, min + 1);
			}
			return source.Next(min, max);
		}
	}
}
