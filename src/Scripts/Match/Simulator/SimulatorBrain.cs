/*
 * Generates ball-by-ball outcomes so a simulated innings tracks a target. Set creates the shared
 * static instance with the runs, balls and wickets to aim for. Each pickNext call derives the
 * required rate per six balls from what remains and draws a run value from the matching runPicker
 * row. A dot ball becomes a wicket, returned as -1, while more than one wicket per ten remaining
 * balls is still needed.
 */
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

namespace simulation
{
	[System.Serializable, RuntimeSerializable]
	public class SimulatorBrain
	{
		public static SimulatorBrain sb;
		public int runs;
		public int balls;
		public int wicketsToDrop;

	    public float requiredRunRate;
	    public float requiredWicketRate;

		public int runsGiven;
		public int ballsCount;
		public int wicketsFallen;

		public int[,] runPicker=new int[,]{
			{1,0,0, 1,0,0,0, 1,2,0},
			{1,0,0, 1,0,0,0, 1,2,0},
			{1,0,2, 2,0,1,0, 0,4,0},
			{1,0,2, 2,0,1,0, 0,4,6},
			{0,3,1, 0,2,1,0, 0,4,6},
			{1,0,6, 0,2,4,1, 0,0,6},
			{6,6,1, 0,4,4,1, 0,2,6},
			{3,0,0, 6,2,6,0, 0,4,6},
			{6,0,1, 4,0,6,0, 1,4,6},
			{6,0,1, 4,0,6,0, 1,4,6},
			{6,0,1, 4,0,6,0, 1,4,6},
			{6,0,1, 4,0,6,0, 1,4,6}
		};


		public SimulatorBrain ()
		{
		}

		public static void Set (int runs, int balls, int wicketsToDrop)
		{
			sb = new SimulatorBrain ();
			sb.runs = runs;
			sb.balls = balls;
			sb.wicketsToDrop = wicketsToDrop;
			sb.runsGiven = 0;
		}

		public int _pickNext ()
		{
	        if (ballsCount > balls)
	        {
	            Debug.Log("ALREADY COMPLETED THE SIMULATION");
	            return 0;
	        }

	        if(balls - ballsCount == 0)
	        {
	            Debug.Log("ALREADY COMPLETED THE SIMULATION :: DIVIDE BY 0 ERROR");
	            return 0;
	        }

			requiredRunRate = (float)(runs - runsGiven) / (float)(balls - ballsCount) * 6;
			// The rate is clamped to 3..14 and shifted to row 0..11. For example, 45 runs from 30
			// balls is 9.0 per six balls, which selects row 6, and a random column 0..9 picks the
			// value.
			int pick = Mathf.Clamp (Mathf.RoundToInt (requiredRunRate), 3, 14) - (3);
			int run = runPicker [pick, Random.Range (0, 10)];
			runsGiven += run;
			// The wicket adds nothing to runsGiven, because run is 0 whenever this branch is
			// taken.
			if (run == 0 && wicketsFallen != wicketsToDrop && ((((float)(wicketsToDrop - wicketsFallen) / (float)(balls - ballsCount)) > 0.1f))) {
				run = -1;
				wicketsFallen++;
			}
			ballsCount++;
			return run;
		}

		public static int pickNext ()
		{
			return sb._pickNext ();
		}
	}
}
