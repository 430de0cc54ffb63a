/*
 * Derives Test-match day and session boundaries from the total overs bowled, summed over every
 * OverManagement instance. Match.mmd.noOfOvers is the number of overs per day, and a session is a
 * third of that, rounded down by integer division. The boundary checks only report an end between
 * overs, when the current over holds no balls yet.
 */
using UnityEngine;

public class DaySystem
{
	public static bool isDayOver ()
	{
		int totalOversBowled = _getBowledOvers () - 1;
		int numberOfOvers = Match.mmd.noOfOvers;

		if (totalOversBowled == 0)
			return false;
		if (Match.mmd.currentInnings != null) {
			if (Match.mmd.currentInnings.overManager.currentOver.balls.Count != 0) {
				return false;
			}
		}
		// With 90 overs a day, 90 or 180 overs bowled leaves remainder 0 and ends the day.
		int rem = totalOversBowled % numberOfOvers;
		if (rem == 0) {
			return true;
		}
		return false;
	}

	public static int isSessionOver()
	{
		int totalOversBowled = _getBowledOvers () - 1;
		Debug.Log("totalOversBowled:"+totalOversBowled);

		if (totalOversBowled < (Match.mmd.noOfOvers / 3))
		{
			Debug.Log("ggg1");

			return -1;
		}

		// Each session boundary repeats every day. With 90 overs a day, 30 bowled gives (30-30)%90
		// = 0 and returns 1, 60 gives rem2 = 0 and returns 2, 90 gives rem3 = 0 and returns 3, and
		// 120 wraps back to 1.
		int rem = (totalOversBowled - (Match.mmd.noOfOvers / 3)) % Match.mmd.noOfOvers;
		Debug.Log("rem :" + rem);
		if (rem == 0 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
		{
			//Session One Over!

			return 1;
		}

		if (totalOversBowled < (Match.mmd.noOfOvers / 3) * 2)
		{
			Debug.Log("ggg2");
			return -1;
		}
		int rem2 = (totalOversBowled - (Match.mmd.noOfOvers / 3) * 2) % Match.mmd.noOfOvers;
		Debug.Log("rem2 :" + rem2);
		if (rem2 == 0 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
		{
			//Session Second Over
			return 2;
		}

		if (totalOversBowled < (Match.mmd.noOfOvers / 3) * 3)
		{
			Debug.Log("ggg3");
			return -1;
		}
		int rem3 = (totalOversBowled - (Match.mmd.noOfOvers / 3) * 3) % Match.mmd.noOfOvers;
		Debug.Log("rem3 :" + rem3);
		if (rem3 == 0 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
		{
			//Session Third Over
			return 3;
		}

		return -1;
	}

	#region isDayOver()

	public static bool isDayOver(int day)
	{
		Debug.Log("isDayOver(" + day + ")");
		int totalOversBowled = _getBowledOvers() - 1;
		int numberOfOvers = Match.mmd.noOfOvers;

		if (totalOversBowled <= 0)
			return false;

		if (Match.mmd.currentInnings != null) {
			if (Match.mmd.currentInnings.overManager.currentOver.balls.Count != 0) {
				return false;
			}
		}

		int rem = totalOversBowled % numberOfOvers;

		Debug.Log("remainder" + rem);

		if (rem == 0)
		{

			Debug.Log("getDayInt-1==day"+"("+(getDayInt() - 1)+") ("+day+")");

			// Matches only the day that has just ended: 180 overs bowled at 90 a day gives
			// getDayInt 3, so this returns true for day 2.
			if (getDayInt() - 1 == day)
				return true;
			return false;
		}

		return false;
	}
	#endregion

	#region GetDay()
	public static float getDay ()
	{
		float numberOfOvers = Match.mmd.noOfOvers;
		float totalOversBowled = _getBowledOvers () - 1f;
		return totalOversBowled / numberOfOvers;
	}
	#endregion

	public static int getDayInt ()
	{
		return Mathf.FloorToInt (getDay ()) + 1;
	}

	public static int getSessionInt()
	{
		int numberOfOversPerSession = (Match.mmd.noOfOvers / 3);
		Debug.Log("oversIn1Session : " + numberOfOversPerSession);
		Debug.Log("_getBowledOvers() : " + _getBowledOvers());
		// The small subtraction keeps an exact boundary in the earlier session: with 30 overs per
		// session, 30 bowled floors to 0 and gives session 1, while 31 gives session 2.
		int NumberOfSessions = Mathf.FloorToInt(((float) _getBowledOvers() / numberOfOversPerSession)-0.000001f);

		Debug.Log("total sessions :"+NumberOfSessions);
		int sessionNum = NumberOfSessions % 3 + 1;
		Debug.Log("SESSION NO. : "+sessionNum);
		return sessionNum;
	}

	public static int oversRemainingInDay ()
	{
		float numberOfOvers = Match.mmd.noOfOvers;
		float totalOversBowled = _getBowledOvers ();
		float over =  totalOversBowled-(getDayInt()-1)*numberOfOvers;

		return Mathf.RoundToInt (numberOfOvers - over);

	}

	static int _getBowledOvers ()
	{
		int total = 0;

		for (int i = 0; i < OverManagement.instances.Length; i++) {

			// Each instance adds totalOvers plus one, and the callers subtract a single one from
			// the sum.
			total += OverManagement.instances [i].totalOvers () + 1;

		}
		return total;

	}
}
