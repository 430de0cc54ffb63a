/*
 * Per-delivery record of a ball: its bowling inputs, flight and bounce points, extras, bat
 * contact, fielding and wicket details, and the scoring derived from them. createNewBall builds a
 * fresh record, and setBallChar reuses an existing one; both clear the per-delivery flags.
 * getScore and ballStatus read the same flags, one to give runs and the other to give a short
 * scorecard label. getBatsmanScore takes the extras back out of getScore.
 */
using System;
using UnityEngine;

using VoxelBusters.RuntimeSerialization;

[Serializable]
[RuntimeSerializable(null, true, false)]
public class BallChar
{
	public int ballNo;

	public Vector3 balledFrom;
	public Vector3 bouncePosition;
	public Vector3 bouncePosAfterHit;

	public BallType balltype;
	public float spinSwingValue;
	public float speed;

	public Vector3 finalPosition;
	public Vector3 positionNextToStumps;

	public Vector3[] finalPath;

	public bool isTweening;

	public bool isFreeHit;
	public bool isNoBall;
	public bool isWideBall;
	public bool isStruckByBat;
	public bool isBattingAnimationPlayed;
	public string selectedShotName;
	public bool isHitByLeg;

	/// <summary>
	/// A six needs the boundary reached with no bounce, and reachedBoundary with a bounce is a
	/// four, so at most one of the two is true.
	/// </summary>
	public bool isSix
	{
		get
		{
			if (reachedBoundary && !hasBounced)
				return true;
			return false;
		}
	}
	public bool isFour
	{
		get
		{
			if (reachedBoundary && hasBounced)
				return true;
			return false;
		}
	}
	/// <summary>
	/// Goes through getScore, so a wide or a no-ball is never a dot, even with no runs taken.
	/// </summary>
	public bool isDot
	{
		get
		{
			return getScore() == 0;
		}
	}

	public bool wouldHitWicketIfContinued;

	public bool isPowerBall;

	public bool isNotRunOut;
	public int runScore;
	public bool reachedBoundary;

	public bool hasBounced; //has bounce False - it reached straight to boundary rope
	public int numberOfTimesBounced;

	public int scoreTillThisDelivery;

	public bool isWicket;
	public OUT_TYPE outType;

	//PLAYERS
	public Player bowler;
	public Player batsman;
	public Player outPlayer;
	public Player fieldedBy;
	public Vector3 fieldedAt;

	/// <summary>
	/// On a boundary runScore is ignored, so a no-ball six gives 6 + 1 = 7. Otherwise it is the
	/// runs plus one per extra, so a wide with runScore 2 gives 3. On a wicket only a run out keeps
	/// its runs and extras; any other out type gives 0.
	/// </summary>
	public int getScore()
	{
		if (!isWicket)
		{
			if (reachedBoundary)
			{
				return (isSix ? 6 : 0) + (isFour ? 4 : 0) + (isNoBall ? 1 : 0) + (isWideBall ? 1 : 0);
			}
			else
			{
				return runScore + (isNoBall ? 1 : 0) + (isWideBall ? 1 : 0);
			}
		}
		else
		{
			int score = 0;
			switch (outType)
			{
				case OUT_TYPE.BOLD_CATCH_LBW:
				case OUT_TYPE.BOLD:
				case OUT_TYPE.CATCH:
				case OUT_TYPE.LBW:
					score = 0;
					break;
				case OUT_TYPE.RUNOUT:
					score = runScore + ((isWideBall) ? 1 : 0) + ((isNoBall) ? 1 : 0);
					break;
			}
			return score;
		}
	}
	/// <summary>
	/// Mirrors getScore as text. Examples: a boundary gives "Nb+4", extras with runs give "Wd+2",
	/// extras alone give "Nb", plain runs give a number such as "2", a run out gives "W+Wd+1", and
	/// other wickets give "W".
	/// </summary>
	public string ballStatus()
	{
		if (!isWicket)
		{
			if (reachedBoundary)
			{
				return (isNoBall ? "Nb+" : string.Empty) + (isWideBall ? "Wd+" : string.Empty) + ((isSix) ? "6" : string.Empty) + ((isFour) ? "4" : string.Empty);
			}
			else
			{
				string status = string.Empty;
				status += ((isNoBall) ? "Nb" : string.Empty) + ((isWideBall) ? "Wd" : string.Empty);

				if (isWideBall || isNoBall)
					status += runScore != 0 ? "+" + runScore.ToString() : string.Empty;
				else
					status += runScore.ToString();

				return status;
			}
		}
		else
		{
			string status = string.Empty;
			switch (outType)
			{
				case OUT_TYPE.BOLD_CATCH_LBW:
				case OUT_TYPE.BOLD:
				case OUT_TYPE.CATCH:
				case OUT_TYPE.LBW:
					status = "W";
					break;
				case OUT_TYPE.RUNOUT:
					status = "W" + ((isWideBall) ? "+Wd" : string.Empty) + ((isNoBall) ? "+Nb" : string.Empty) + ((runScore == 0) ? string.Empty : "+" + runScore.ToString());
					break;
			}
			return status;
		}
	}

	public bool isSingle()
	{
		return runScore == 1;
	}
	public bool isDouble()
	{
		return runScore == 2;
	}
	public bool isTripple()
	{
		return runScore == 3;
	}

	/// <summary>
	/// Runs credited to the batsman: a wide that reaches a four scores 5 in getScore and leaves 4
	/// here.
	/// </summary>
	public int getBatsmanScore()
	{
		return getScore() - (isWideBall ? 1 : 0) - (isNoBall ? 1 : 0);
	}

	/// <summary>
	/// Fields not listed, such as isWicket, outType and the players, keep their default values on
	/// the new object.
	/// </summary>
	public static BallChar createNewBall(Vector3 balledFrom, Vector3 bouncePosition, BallType bt, float spinSwing, float speed, bool isFreeHit)
	{
		return new BallChar()
		{
			balledFrom = balledFrom,
			bouncePosition = bouncePosition,

			balltype = bt,
			spinSwingValue = spinSwing,
			speed = speed,
			isFreeHit = isFreeHit,
			isWideBall = false,
			isNoBall = false,
			isStruckByBat = false,
			isBattingAnimationPlayed = false,
			selectedShotName = string.Empty,

			numberOfTimesBounced = 0,
			hasBounced = false,
			reachedBoundary = false,
			isPowerBall = false,
			isHitByLeg = false,
			wouldHitWicketIfContinued = false,
			runScore = 0
		};
	}

	/// <summary>
	/// Clears the same per-delivery flags as createNewBall on an existing object, but leaves
	/// isFreeHit, isWicket, outType, the players and the path fields as they were.
	/// </summary>
	public void setBallChar(Vector3 balledFrom, Vector3 bouncePosition, BallType bt, float spinSwing, float speed)
	{
		this.balledFrom = balledFrom;
		this.bouncePosition = bouncePosition;

		this.balltype = bt;
		this.spinSwingValue = spinSwing;
		this.speed = speed;
		this.isWideBall = false;
		this.isNoBall = false;

		this.numberOfTimesBounced = 0;

		this.isStruckByBat = false;
		this.isBattingAnimationPlayed = false;
		this.selectedShotName = string.Empty;

		this.hasBounced = false;
		this.reachedBoundary = false;
		this.isPowerBall = false;
		this.isHitByLeg = false;
		this.wouldHitWicketIfContinued = false;
		this.runScore = 0;
	}

	public Vector3 userSwipe;
	public bool userSwipeAccepted;

	public bool isSpecialShot;
}
