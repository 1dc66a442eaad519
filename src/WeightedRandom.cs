/*
 * Picks an index with probability proportional to its weight. CalcLookups turns weights into
 * cumulative fractions ending at 1, and binary_search returns the first index whose fraction is at
 * least the random value. PrecalculatedRandomW reuses lookups built once, while RandomW rebuilds
 * them on every call; both return -1 for an empty array.
 */
using UnityEngine;

public static class WeightedRandom
{
	public static float[] CalcLookups(float[] weights) 
	{
		float total = 0f;
		for (var i = 0; i < weights.Length; ++i) {
			total += weights[i];
		}
		
		var lookups = new float[weights.Length];
		for (var i = 0; i < weights.Length; ++i) {
			// For weights {1, 1, 2}, the total is 4 and the lookups are {0.25, 0.5, 1.0}.
			lookups[i] = weights[i] / total + ((i == 0) ? 0f : lookups[i - 1]);
		}
		
		return lookups;
	}
	
	private static int binary_search (float needle, float[] lookups) 
	{
		var high = lookups.Length - 1;
		var low = 0;
		var mid = 0;
		
		if (lookups.Length < 2) {
			return 0;
		}
		
		while (low < high) {
			mid = (high + low) / 2;
			if (lookups[mid] < needle) {
				low = mid + 1;
			} else if (lookups[mid] > needle) {
				high = mid - 1;
			} else {
				return mid;
			}
		}
		
		if (low != high) {
			return mid;
		}
		
		// For example, with needle 0.3 the loop narrows to index 0; since 0.25 < 0.3 the result is
		// index 1. With needle 0.6 it narrows to index 2, where 1.0 ≥ 0.6 gives 2.
		return (lookups[low] >= needle) ? low : low + 1;
	}

	public static int RandomW(float[] weights)
	{
		weights = CalcLookups(weights);

		if(weights.Length > 0)
		{
			return binary_search(Random.value, weights);
		}

		return -1;
	}

	public static int PrecalculatedRandomW(float[] lookups)
	{


		if(lookups.Length > 0) 
		{
			return binary_search(Random.value, lookups);
		}
		
		return -1;
	}
}
