/*
 * Holds three static piecewise-linear curves keyed by an over count: target batting run rate,
 * bowling run rate and fall-of-wicket rate, each falling as overs grow. Sampler1D keeps parallel
 * key and value arrays and interpolates between neighbouring keys.
 */
using UnityEngine;

namespace simulation
{
	public class SimulationTargets
	{
		public static Sampler1D runRateBattingWRTDayOvers = new Sampler1D (new float[]{ 10f, 20f, 50f, 90f }, new float[]{ 8f, 7f, 5f, 3f });
		public static Sampler1D runRateBowlingWRTDayOvers = new Sampler1D (new float[]{ 10f, 20f, 50f, 90f }, new float[]{ 8.2f, 7.12f, 5.1f, 3.1f });
		public static Sampler1D fowRateWRTDayOvers = new Sampler1D (new float[]{ 10f, 20f, 50f, 90f }, new float[]{ 1f, 0.5f, 0.2f, 0.1111f });

		public SimulationTargets ()
		{
		}

		public class Sampler1D
		{
			public float[] inputKeys;
			public float[] outputValues;

			public Sampler1D (float[] inputKeys, float[] outputValues)
			{
				setKeyValuePairs (inputKeys, outputValues);
			}

			public void setKeyValuePairs (float[] inputKeys, float[] outputValues)
			{
				this.inputKeys = inputKeys;
				this.outputValues = outputValues;
			}

			/// <summary>
			/// Keys must be ascending and both arrays the same length. The method finds the last
			/// key strictly below the input, returns the end value outside the key range and lerps
			/// otherwise; key 35 on the batting curve is halfway between 20 and 50, giving 6.
			/// </summary>
			public float getValue (float key)
			{
				int lowerIndex = -1;
				for (int i = 0; i < inputKeys.Length; i++) {
					if (inputKeys [i] < key) {
						lowerIndex = i;
					} else {
						break;
					}
				}

				if (lowerIndex == -1) {
					return outputValues [0];
				}
				if (lowerIndex == inputKeys.Length - 1) {
					return outputValues [inputKeys.Length - 1];
				}
				return Mathf.Lerp (outputValues [lowerIndex], outputValues [lowerIndex + 1], Mathf.InverseLerp (inputKeys [lowerIndex], inputKeys [lowerIndex + 1], key));
			}
		}
	}
}
