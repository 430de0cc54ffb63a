/*
 * Chooses a fielding arrangement index for a cricket match, either from the bowler's type or from
 * where the batsman's last three shots landed. Start collects the FieldArrangement components
 * under this object and sorts them into pools. There are three bowler-type pools and one pool per
 * Directions entry, and each is split into an odi list and a test list. The two
 * getFieldingArrangementIndex overloads draw a random arrangement from the matching pool and
 * return its index field. Both fall back to FieldManager's active index when no pool applies. The
 * pools exist only after Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldArrangementSelector : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to whichever selector woke last.
	/// </summary>
	public static FieldArrangementSelector instance;

	public FieldArrangement[] fieldArrangements;

	/// <summary>
	/// Entry j pairs with direction pool j, which is filled only from arrangements tagged "dir1" to
	/// "dir6" for j from 0 to 5. The vectors are compared against averaged shot directions.
	/// </summary>
	public List<Vector3> Directions;

	private List<List<FieldArrangement>> directionsBasedFA_NormalMatch = new List<List<FieldArrangement>>();

	/// <summary>
	/// Outer index 0 holds spin, 1 fast and 2 SFast arrangements, matching the order the bowler
	/// overload checks the ability flags.
	/// </summary>
	private List<List<FieldArrangement>> BowlerBasedFA_NormalMatch = new List<List<FieldArrangement>>();

	private List<List<FieldArrangement>> directionsBasedFA_TestMatch = new List<List<FieldArrangement>>();

	private List<List<FieldArrangement>> BowlerBasedFA_TestMatch = new List<List<FieldArrangement>>();

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		// GetComponentsInChildren also returns a component on this object itself, and only active
		// ones by default. This must run before the pools are built.
		fieldArrangements = GetComponentsInChildren<FieldArrangement>();
		addFieldArrangementsInDifferentPools();
	}

	private void addFieldArrangementsInDifferentPools()
	{
		// The three bowler lists are created up front so indices 0 to 2 exist even if no
		// arrangement names that bowler type.
		for (int i = 0; i < 3; i++)
		{
			BowlerBasedFA_NormalMatch.Add(new List<FieldArrangement>());
			BowlerBasedFA_TestMatch.Add(new List<FieldArrangement>());
		}
		for (int j = 0; j < fieldArrangements.Length; j++)
		{
			// Tags are compared as exact, case-sensitive strings, and match types other than "odi"
			// or "test" are ignored. An arrangement is added once per matching tag pair. For
			// example, bowler tags {"SpinBowler","FastBowler"} with match tags {"odi"} put it in
			// normal pools 0 and 1.
			for (int k = 0; k < fieldArrangements[j].bowlerTypeCanBowl.Length; k++)
			{
				for (int l = 0; l < fieldArrangements[j].matchType.Length; l++)
				{
					if (fieldArrangements[j].bowlerTypeCanBowl[k] == "SpinBowler" && fieldArrangements[j].matchType[l] == "odi")
					{
						BowlerBasedFA_NormalMatch[0].Add(fieldArrangements[j]);
					}
					else if (fieldArrangements[j].bowlerTypeCanBowl[k] == "SpinBowler" && fieldArrangements[j].matchType[l] == "test")
					{
						BowlerBasedFA_TestMatch[0].Add(fieldArrangements[j]);
					}
					if (fieldArrangements[j].bowlerTypeCanBowl[k] == "FastBowler" && fieldArrangements[j].matchType[l] == "odi")
					{
						BowlerBasedFA_NormalMatch[1].Add(fieldArrangements[j]);
					}
					else if (fieldArrangements[j].bowlerTypeCanBowl[k] == "FastBowler" && fieldArrangements[j].matchType[l] == "test")
					{
						BowlerBasedFA_TestMatch[1].Add(fieldArrangements[j]);
					}
					if (fieldArrangements[j].bowlerTypeCanBowl[k] == "SFastBowler" && fieldArrangements[j].matchType[l] == "odi")
					{
						BowlerBasedFA_NormalMatch[2].Add(fieldArrangements[j]);
					}
					else if (fieldArrangements[j].bowlerTypeCanBowl[k] == "SFastBowler" && fieldArrangements[j].matchType[l] == "test")
					{
						BowlerBasedFA_TestMatch[2].Add(fieldArrangements[j]);
					}
				}
			}
		}
		// One direction pool is created per Directions entry, so pool positions line up with the
		// vectors compared later.
		for (int m = 0; m < Directions.Count; m++)
		{
			directionsBasedFA_NormalMatch.Add(new List<FieldArrangement>());
			directionsBasedFA_TestMatch.Add(new List<FieldArrangement>());
		}
		for (int n = 0; n < fieldArrangements.Length; n++)
		{
			for (int i2 = 0; i2 < fieldArrangements[n].directions.Length; i2++)
			{
				for (int j2 = 0; j2 < fieldArrangements[n].matchType.Length; j2++)
				{
					if (fieldArrangements[n].directions[i2] == "dir1" && fieldArrangements[n].matchType[j2] == "odi")
					{
						directionsBasedFA_NormalMatch[0].Add(fieldArrangements[n]);
					}
					else if (fieldArrangements[n].directions[i2] == "dir1" && fieldArrangements[n].matchType[j2] == "test")
					{
						directionsBasedFA_TestMatch[0].Add(fieldArrangements[n]);
					}
					if (fieldArrangements[n].directions[i2] == "dir2" && fieldArrangements[n].matchType[j2] == "odi")
					{
						directionsBasedFA_NormalMatch[1].Add(fieldArrangements[n]);
					}
					else if (fieldArrangements[n].directions[i2] == "dir2" && fieldArrangements[n].matchType[j2] == "test")
					{
						directionsBasedFA_TestMatch[1].Add(fieldArrangements[n]);
					}
					if (fieldArrangements[n].directions[i2] == "dir3" && fieldArrangements[n].matchType[j2] == "odi")
					{
						directionsBasedFA_NormalMatch[2].Add(fieldArrangements[n]);
					}
					else if (fieldArrangements[n].directions[i2] == "dir3" && fieldArrangements[n].matchType[j2] == "test")
					{
						directionsBasedFA_TestMatch[2].Add(fieldArrangements[n]);
					}
					if (fieldArrangements[n].directions[i2] == "dir4" && fieldArrangements[n].matchType[j2] == "odi")
					{
						directionsBasedFA_NormalMatch[3].Add(fieldArrangements[n]);
					}
					else if (fieldArrangements[n].directions[i2] == "dir4" && fieldArrangements[n].matchType[j2] == "test")
					{
						directionsBasedFA_TestMatch[3].Add(fieldArrangements[n]);
					}
					if (fieldArrangements[n].directions[i2] == "dir5" && fieldArrangements[n].matchType[j2] == "odi")
					{
						directionsBasedFA_NormalMatch[4].Add(fieldArrangements[n]);
					}
					else if (fieldArrangements[n].directions[i2] == "dir5" && fieldArrangements[n].matchType[j2] == "test")
					{
						directionsBasedFA_TestMatch[4].Add(fieldArrangements[n]);
					}
					if (fieldArrangements[n].directions[i2] == "dir6" && fieldArrangements[n].matchType[j2] == "odi")
					{
						directionsBasedFA_NormalMatch[5].Add(fieldArrangements[n]);
					}
					else if (fieldArrangements[n].directions[i2] == "dir6" && fieldArrangements[n].matchType[j2] == "test")
					{
						directionsBasedFA_TestMatch[5].Add(fieldArrangements[n]);
					}
				}
			}
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// The flags are checked in the order spin, fast, SFast, and the first true one wins. TEST mode
	/// draws from test pools and any other mode from odi pools. A bowler with none of the flags
	/// keeps the current field.
	/// </summary>
	public int getFieldingArrangementIndex(Player selectedBowler)
	{
		// Every branch below overwrites this starting value.
		int result = 9;
		if (selectedBowler.info.ability.isSpinBowler)
		{
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				// The integer Random.Range excludes its upper bound, so any element of the pool
				// can be picked, each equally often.
				int index = Random.Range(0, BowlerBasedFA_TestMatch[0].Count);
				result = BowlerBasedFA_TestMatch[0][index].index;
			}
			else
			{
				int index2 = Random.Range(0, BowlerBasedFA_NormalMatch[0].Count);
				result = BowlerBasedFA_NormalMatch[0][index2].index;
			}
		}
		else if (selectedBowler.info.ability.isFastBowler)
		{
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				int index3 = Random.Range(0, BowlerBasedFA_TestMatch[1].Count);
				result = BowlerBasedFA_TestMatch[1][index3].index;
			}
			else
			{
				int index4 = Random.Range(0, BowlerBasedFA_NormalMatch[1].Count);
				result = BowlerBasedFA_NormalMatch[1][index4].index;
			}
		}
		else if (selectedBowler.info.ability.isSFastBowler)
		{
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				int index5 = Random.Range(0, BowlerBasedFA_TestMatch[2].Count);
				result = BowlerBasedFA_TestMatch[2][index5].index;
			}
			else
			{
				int index6 = Random.Range(0, BowlerBasedFA_NormalMatch[2].Count);
				result = BowlerBasedFA_NormalMatch[2][index6].index;
			}
		}
		else
		{
			result = FieldManager.fm.activeIndex;
		}
		return result;
	}

	/// <summary>
	/// Picks a field facing the batsman's recent scoring area, taken as the average direction of
	/// the last three balls of the current over.
	/// </summary>
	public int getFieldingArrangementIndex()
	{
		int result = 9;
		float bestDot = float.MinValue;
		int bestDirection = 0;
		int count = Match.mmd.currentInnings.overManager.currentOver.balls.Count;
		// GetRange needs at least three balls in the current over, or it throws.
		int startIndex = count - 3;
		List<BallChar> lastBalls = Match.mmd.currentInnings.overManager.currentOver.balls.GetRange(startIndex, 3);
		Vector3 averageDirection = Vector3.zero;
		for (int i = 0; i < lastBalls.Count; i++)
		{
			// A ball not struck by the bat adds a zero vector but still counts in the divide by
			// three below, which pulls the average toward zero.
			Vector3 shotDirection = Vector3.zero;
			if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
			{
				if (lastBalls[i].isStruckByBat)
				{
					// This is the unit vector from the batsman's stance position for his
					// handedness to where the ball bounced after the hit.
					shotDirection = (lastBalls[i].bouncePosAfterHit - StdPositions.s.batsmanPosRight.position).normalized;
				}
			}
			else if (lastBalls[i].isStruckByBat)
			{
				shotDirection = (lastBalls[i].bouncePosAfterHit - StdPositions.s.batsmanPosLeft.position).normalized;
			}
			averageDirection += shotDirection;
		}
		// For example, two hits in the same direction plus one miss give a magnitude of about
		// 0.67. One hit alone gives about 0.33, and both pass the threshold. Two hits in opposite
		// directions cancel to near zero and fall back.
		averageDirection /= 3f;
		if (averageDirection.magnitude > 0.25f)
		{
			for (int j = 0; j < Directions.Count; j++)
			{
				// The dot product of two unit vectors is the cosine of the angle between them, so
				// the most aligned Directions entry wins. On a tie the earlier entry is kept
				// because the comparison is strict.
				float dot = Vector3.Dot(Directions[j].normalized, averageDirection.normalized);
				if (dot > bestDot)
				{
					bestDot = dot;
					bestDirection = j;
				}
			}
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				int index = Random.Range(0, directionsBasedFA_TestMatch[bestDirection].Count);
				result = directionsBasedFA_TestMatch[bestDirection][index].index;
			}
			else
			{
				int index2 = Random.Range(0, directionsBasedFA_NormalMatch[bestDirection].Count);
				result = directionsBasedFA_NormalMatch[bestDirection][index2].index;
			}
		}
		else
		{
			Debug.Log("shots in opposite direction/ avg magnitude is less than 0.25 ");
			// When the shots show no clear direction, the current field is kept unchanged.
			result = FieldManager.fm.activeIndex;
		}
		return result;
	}
}
