/*
 * Builds a plausible scorecard for a simulated innings from three totals. generateFakeData stores
 * runs, overs and wickets, and the getters split them across bowlers and batsmen by fixed
 * fractions of the index. The bowler getters fall back to live match values when the match has
 * fewer than two overs.
 */
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

namespace simulation
{
	[System.Serializable, RuntimeSerializable]
	public class FakeData
	{
		public int totalScored;
		public int totalOvers;
		public int wickets;

		public FakeData ()
		{
		}

		public void generateFakeData (int totalScored, int totalOvers, int wickets)
		{
			// Stored one below the given total; the getters subtract another 1 before splitting.
			this.totalScored = totalScored - 1;
			this.totalOvers = totalOvers;
			this.wickets = wickets;
		}

		public int getBowlerWickets (int index)
		{
			if (Match.mmd.noOfOvers >= 2) {
				// With two or more overs, bowler 0 gets 3 wickets, bowler 1 gets 2, bowler 2 gets
				// 1 and the rest get 0.
				return Mathf.Clamp (3 - index, 0, 3);
			}
			return index == 0 ? Match.mmd.wicketsLost : 0;
		}

		public bool isBowlerMom ()
		{
			float bowlerPoints = Player.calcMomPoints (0f, getBowlerWickets (0));
			float batsmanPoints = Player.calcMomPoints (getBatsmanRunsScored (0), 0);
			return bowlerPoints > batsmanPoints;
		}

		public int getBowlerRunsGiven (int index)
		{
			if (Match.mmd.noOfOvers >= 2) {
				return (int)Mathf.Lerp (0f, (float)(totalScored - 1), (3f - index) / 10f);
			}
			return index == 0 ? Match.mmd.target - 1 : 0;
		}

		public int getBatsmanRunsScored (int index)
		{
			// Index 0 gets 40 percent and index 1 gets 30 percent, truncated; a stored total of
			// 101 gives 100 * 4 / 10 = 40 runs for index 0.
			return (int)((totalScored - 1) * (4f - index) / 10f);
		}

		public int getBatsmanBallsPlayer (int index)
		{
			return (int)((totalOvers * 6 - 1) * (4f - index) / 10f);
		}
	}
}
