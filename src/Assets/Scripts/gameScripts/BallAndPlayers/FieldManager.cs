/*
 * Drives the bowling team's fielders during a cricket delivery. It places them from a chosen
 * FieldArrangement, fires animator triggers at each stage of the ball, and picks the fielder who
 * goes after a hit. FielderUpdate does its selection work on the first call after a hit. It first
 * tests whether any fielder can reach the ball at one of three catch heights. If none can,
 * findSelectClosestPlayer samples the ball path for a ground interception, and if that finds
 * nobody, findSelectNearestPlayerToBoundary sends the two nearest fielders toward the boundary
 * crossing. The chosen fielder's InterceptionPoint feeds findSelectPossibleFielding and the
 * canPlayer tests, and _moveFieldersNeck then turns heads toward the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// One instance is published through the static fm. Every roster loop acts only on players whose
/// playerRole is "fielder3".
/// </summary>
public class FieldManager : MonoBehaviour
{
	/// <summary>
	/// Ground speed in units per second. The catch estimates divide by this value minus 1, so it
	/// must stay above 1 to keep those times positive and finite.
	/// </summary>
	public float fielderRunningSpeed = 8f;

	public Player[] fielderList;

	public float[] timeToInterceptList;

	/// <summary>
	/// Starts as the end of the first parabola after the hit. When a catch is chosen it is replaced
	/// by the ground projection of the catch point, and it is then passed to CatchTheBall.
	/// </summary>
	private Vector3 bouncePoint = Vector3.zero;
	public Player closestP;
	private float closestDistance;
	private bool isNormalorRunning;
	public float pickAnimationDelta;
	public Player secondClosestP;
	/// <summary>
	/// Guards the one-time setup in FielderUpdate. It is only ever set true in this class, so it
	/// must be set false again before the next hit or no fielder is selected.
	/// </summary>
	public bool justEnteredBallBallHitTravelling;
	private float timeToBounce;
	/// <summary>
	/// Cleared at the start of each hit's setup. canBeCatched becomes true when some fielder beats
	/// the ball to a catch height.
	/// </summary>
	public bool canBeCatched;
	public bool canBeDived;
	public bool canBeSlided;
	public bool canBeRunningPicked;
	public bool canBeReachEarlyNormalPicked;
	/// <summary>
	/// Fielder who most recently won the catch comparison in FielderUpdate.
	/// </summary>
	private Player canCatchPlayer;

	/// <summary>
	/// Filled from child components in Awake. The last entry is treated as the custom arrangement.
	/// </summary>
	public FieldArrangement[] fieldArrangements;
	public int activeIndex;
	private Player[] players;

	/// <summary>
	/// Best catch time found so far across the fielder loop. It starts at 1000000 so that the first
	/// qualifying fielder always wins.
	/// </summary>
	private float minTimToReach;
	public bool nearFielderExists;
	public bool nearFielder;
	private Vector3 ballDirXZ;
	private Vector3 ballPosXZ;

	//animation fields

	public FielderAnimation[] anims =
	{
		new FielderAnimation(FieldingAnimationType.NORMAL_REACH_EARLY_PICK, .2f, 0f, 0.2f),
		new FielderAnimation(FieldingAnimationType.RUNNING_PICK, 0.2f, 0f, 0.3f),
		new FielderAnimation(FieldingAnimationType.SLIDE_PICK, 0.5f, 0.5f, 0f),
		new FielderAnimation(FieldingAnimationType.DIVE, 0.56f, 0.56f, 0.2f),

		new FielderAnimation(FieldingAnimationType.CATCH_LOW, 0.1f, 0f, 0.1f),
		new FielderAnimation(FieldingAnimationType.CATCH_CHEST, 0.1f, 0f, 0.1f),
		new FielderAnimation(FieldingAnimationType.CATCH_HIGH, 0.1f, 0f, 0.1f)
	};

	private PickType picktype;
	/// <summary>
	/// Set in Awake, so callers that use it before Awake runs get null.
	/// </summary>
	public static FieldManager fm;
	private Vector3 v = Vector3.zero;
	/// <summary>
	/// The getter indexes by activeIndex. The setter finds the arrangement by reference and leaves
	/// activeIndex unchanged if the arrangement is not in the array.
	/// </summary>
	public FieldArrangement currentArrangement
	{
		get
		{
			return fieldArrangements[this.activeIndex];
		}
		set
		{
			FieldArrangement fieldArrangement = value;
			for (int i = 0; i < this.fieldArrangements.Length; i++)
			{
				if (this.fieldArrangements[i] == fieldArrangement)
				{
					this.activeIndex = i;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Where the ball's straight line meets the radius-75 circle, as computed in
	/// findSelectNearestPlayerToBoundary.
	/// </summary>
	private Vector3 ballPosAtBoundary;

	private Vector3 ballPosForOneHandCatch;
	private Vector3 ballPosForChestCatch;
	private Vector3 ballPosForNormalCatch;

	private float fielderMinTimeToCatchPos;

	/// <summary>
	/// Estimated run times to the three catch points: distance / (speed - 1) + 0.3 seconds.
	/// </summary>
	private float fielderTimeToReachOneHandCatchPos;
	private float fielderTimeToReachChestCatchPos;
	private float fielderTimeToReachNormalCatchPos;

	/// <summary>
	/// 1 means the one-hand height (2.35), 2 the chest height (1.47) and 3 the normal height
	/// (0.50). It is passed to CatchTheBall.
	/// </summary>
	private int animationNoToPlay;

	/// <summary>
	/// Only slip fielders appeal. Idle is triggered first, so the appeal starts from the idle
	/// state.
	/// </summary>
	public void makeAllFieldersAppeal()
	{
		foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
		{
			if (player.playerRole == "fielder3" && player.fieldPosition.isSlip())
			{
				player.animator.SetTrigger(AnHash.Fld_Idle);

				player.animator.SetTrigger(AnHash.Fld_Appeal);
			}
		}
	}

	/// <summary>
	/// Picks the default arrangement by game mode, then copies its positions and names into the
	/// last arrangement so the custom layout starts as a copy. Test mode needs at least 18
	/// arrangements and other modes at least 10. The custom arrangement must have no more positions
	/// than the default one.
	/// </summary>
	private void Awake()
	{
		fieldArrangements = GetComponentsInChildren<FieldArrangement>();
		fm = this;
		fielderList = new Player[9];
		timeToInterceptList = new float[9];
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			currentArrangement = fieldArrangements[17];
			activeIndex = 17;
		}
		else
		{
			currentArrangement = fieldArrangements[9];
			activeIndex = 9;
		}

		// fm was just set to this, so this is the last entry of this object's own array.
		FieldArrangement customArrangement = fieldArrangements[fm.fieldArrangements.Length - 1];
		for (int i = 0; i < customArrangement.fieldPositions.Length; i++)
		{
			customArrangement.fieldPositions[i].transform.position = currentArrangement.fieldPositions[i].transform.position;
			customArrangement.fieldPositions[i].positionName = currentArrangement.fieldPositions[i].positionName;
		}
	}

	private void Start()
	{
		pickAnimationDelta = 0f;
	}

	/// <summary>
	/// During the bowler's run-up, normal fielders other than point, cover and slips creep forward.
	/// They move 0.85 units per second when the current bowler's ability has isSFastBowler set and
	/// 0.9 otherwise; at 60 fps, 0.9 gives 0.015 units per frame.
	/// </summary>
	private void Update()
	{
		if (Match.mmd.currentInnings.inningStates == "bowlerRuning_2" &&
		    Match.mmd.currentInnings.inningStates != "bowlerWaiting_1" &&
		    Match.mmd.currentInnings.inningStates != "balldelivered_3")
		{
			foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
			{
				if (player.playerRole == "fielder3" && player.fieldPosition.isNormal() && !player.fieldPosition.isPoint() &&
				    !player.fieldPosition.isCover() && !player.fieldPosition.isSlip())
				{
					// Compares distances from the world origin, not the gap between fielder and
					// position. Walking along transform.forward stops once the fielder is no
					// farther from the origin than the assigned spot.
					if (player.fieldPosition.position.magnitude < player.transform.position.magnitude)
					{
						if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler)
						{
							player.transform.position += player.transform.forward * Time.deltaTime * 0.85f;
						}
						else
						{
							player.transform.position += player.transform.forward * Time.deltaTime * 0.9f;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets Fld_PositionNo to 1, 2 or 3 for the three slips, 4 for point and 5 for cover, each
	/// together with a Fld_Position trigger.
	/// </summary>
	public void makeSlipFielderReady()
	{
		foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
		{
			if (player.playerRole == "fielder3" && player.fieldPosition.isSlip())
			{
				player.animator.SetTrigger(AnHash.Fld_Position);
				if (player.fieldPosition.positionName == PositionName.SLIP1)
				{
					player.animator.SetInteger(AnHash.Fld_PositionNo, 1);
				}
				if (player.fieldPosition.positionName == PositionName.SLIP2)
				{
					player.animator.SetInteger(AnHash.Fld_PositionNo, 2);
				}
				if (player.fieldPosition.positionName == PositionName.SLIP3)
				{
					player.animator.SetInteger(AnHash.Fld_PositionNo, 3);
				}
			}
			// This point/cover chain is separate from the slip checks above, so a player matching
			// both groups receives both settings.
			if (player.playerRole == "fielder3" && player.fieldPosition.isPoint())
			{
				player.animator.SetTrigger(AnHash.Fld_Position);

				player.animator.SetInteger(AnHash.Fld_PositionNo, 4);
			}
			else if (player.playerRole == "fielder3" && player.fieldPosition.isCover())
			{
				player.animator.SetTrigger(AnHash.Fld_Position);

				player.animator.SetInteger(AnHash.Fld_PositionNo, 5);
			}
		}
	}

	/// <summary>
	/// Normal fielders get position number 0 with Fld_NormalPosition true, unlike the close
	/// fielders readied in makeAllFieldersReady.
	/// </summary>
	public void normalFielderReadyAnimation()
	{
		foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
		{
			if (player.playerRole == "fielder3" && player.fieldPosition.isNormal())
			{
				player.animator.SetTrigger(AnHash.Fld_Ready);
				player.animator.SetBool(AnHash.Fld_NormalPosition, true);
				player.animator.SetInteger(AnHash.Fld_PositionNo, 0);
			}
		}
	}

	public void makeAllFieldersClap()
	{
		foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
		{
			if (player.playerRole == "fielder3")
			{
				player.animator.SetTrigger(AnHash.Fld_Clap);
			}
		}
	}

	public void makeSlipFieldersIdeal()
	{
		foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
		{
			if (player.playerRole == "fielder3" && player.fieldPosition.isSlip())
			{
				player.animator.SetTrigger(AnHash.Fld_Idle);
			}
		}
	}

	/// <summary>
	/// Returns +1 when the target lies on the clockwise side of forward around up, otherwise -1,
	/// including when the two are collinear. For example, forward (0,0,1) and target (1,0,0) give a
	/// cross product of (0,1,0); its dot with up (0,1,0) is 1, so the result is +1.
	/// </summary>
	private float ballDirectionAngle(Vector3 forwardDirection, Vector3 targetDirection, Vector3 upDirection)
	{
		Vector3 cross = Vector3.Cross(forwardDirection, targetDirection);
		float dot = Vector3.Dot(cross, upDirection);
		if (dot > 0)
		{
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// A latch. Once true, makeFielderIdle does nothing until something sets it false again.
	/// </summary>
	public bool isIdealAnimationPlay;

	/// <summary>
	/// Idles cover, point, slip and custom-position fielders once per latch cycle.
	/// </summary>
	public void makeFielderIdle()
	{
		if (isIdealAnimationPlay == false)
		{
			foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
			{
				if (player.playerRole == "fielder3")
				{
					if (player.fieldPosition.isCover() || player.fieldPosition.isPoint())
					{
						player.animator.SetTrigger(AnHash.Fld_Idle);
					}
				}

				if (player.playerRole == "fielder3" && player.fieldPosition.isSlip())
				{
					player.animator.SetTrigger(AnHash.Fld_Idle);
				}

				if (player.playerRole == "fielder3" && player.fieldPosition.isCustom())
				{
					player.animator.SetTrigger(AnHash.Fld_Idle);
				}
			}
			isIdealAnimationPlay = true;
		}
	}

	public void makeNormalFielderIdle()
	{
		foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
		{
			if (player.playerRole == "fielder3" && player.fieldPosition.isNormal())
			{
				player.animator.SetTrigger(AnHash.Fld_Idle);
			}
		}
	}

	/// <summary>
	/// Resets the per-ball counters. Random.Range(1, 5) on integers draws 1 to 4. Close fielders
	/// get Ready with NormalPosition false, and custom positions get Fld_Position with number 7.
	/// </summary>
	public void makeAllFieldersReady()
	{
		fielderUpdateFrameNo = 0;
		fieldingStyleSelectedInFrameNumber = 0;
		randomNoPerBall = Random.Range(1, 5);
		foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
		{
			if (player.playerRole == "fielder3")
			{
				if (player.fieldPosition.isSlip() || player.fieldPosition.isCover() || player.fieldPosition.isPoint())
				{
					player.animator.SetTrigger(AnHash.Fld_Ready);
					player.animator.SetBool(AnHash.Fld_NormalPosition, false);
				}
			}

			if (player.playerRole == "fielder3" && player.fieldPosition.isCustom())
			{
				player.animator.SetTrigger(AnHash.Fld_Position);
				player.animator.SetInteger(AnHash.Fld_PositionNo, 7);
			}
		}
	}

	public void BallReachedBoundary()
	{
	}

	/// <summary>
	/// Incremented on every FielderUpdate call while the ball travels after a hit.
	/// </summary>
	public int fielderUpdateFrameNo;
	/// <summary>
	/// Frame number in which a catch was chosen, or 0 after makeAllFieldersReady.
	/// </summary>
	public int fieldingStyleSelectedInFrameNumber;
	public int randomNoPerBall;

	/// <summary>
	/// Active only in the "ballHitTravelling_5" state before the ball reaches the boundary. Every
	/// call bumps the frame counter and rerolls isNormalorRunning, but only the first call after a
	/// hit runs the selection.
	/// </summary>
	public void FielderUpdate()
	{
		if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5" && !BallInformationHolder.ballInfo.ballchar.reachedBoundary)
		{
			nearFielder = false;
			fielderUpdateFrameNo++;

			// Random.Range(1, 11) gives 1 to 10, and 6 to 10 makes this true, so half the time.
			// When it is true, canPlayerRunPick refuses a running pick.
			isNormalorRunning = Random.Range(1, 11) >= 6;
			// This cached roster is also read by _moveFieldersNeck, findSelectClosestPlayer and
			// findSelectNearestPlayerToBoundary, so those depend on this assignment.
			players = Match.mmd.currentInnings.bowlingTeam.rosterPlayers;
			ballPosXZ = BallInformationHolder.ballInfo.transform.position;
			ballPosXZ.y = 0;

			closestDistance = 10000;

			if (!justEnteredBallBallHitTravelling)
			{
				this.canBeCatched = false;
				this.canBeDived = false;
				this.canBeSlided = false;
				this.canBeRunningPicked = false;
				this.canBeReachEarlyNormalPicked = false;

				this.justEnteredBallBallHitTravelling = true;
				bouncePoint = BallInformationHolder.ballInfo.ballPath.parabolas[0].endPosition;

				BallInformationHolder.ballInfo.ballchar.bouncePosAfterHit = this.bouncePoint;

				timeToBounce = BallInformationHolder.ballInfo.ballPath.parabolas[0].duration;

				// Times for the ball to come down to heights of 2.35, 1.47 and 0.50.
				float timeToCatchHeight1 = BallInformationHolder.ballInfo.ballPath.timeForBallToReachCatchHeight(2.35f);
				float timeToCatchHeight2 = BallInformationHolder.ballInfo.ballPath.timeForBallToReachCatchHeight(1.47f);
				float timeToCatchHeight3 = BallInformationHolder.ballInfo.ballPath.timeForBallToReachCatchHeight(0.50f);


				// NaN becomes 0. Fielder estimates are always at least 0.3, so a zero time fails
				// every catch test below and rules that height out.
				if (float.IsNaN(timeToCatchHeight1))
					timeToCatchHeight1 = 0;
				if (float.IsNaN(timeToCatchHeight2))
					timeToCatchHeight2 = 0;
				if (float.IsNaN(timeToCatchHeight3))
					timeToCatchHeight3 = 0;


				ballPosForOneHandCatch = BallInformationHolder.ballInfo.ballPath.getBallPositionAtT(timeToCatchHeight1);



				ballPosForChestCatch = BallInformationHolder.ballInfo.ballPath.getBallPositionAtT(timeToCatchHeight2);



				ballPosForNormalCatch = BallInformationHolder.ballInfo.ballPath.getBallPositionAtT(timeToCatchHeight3);




				minTimToReach = 1000000;
				foreach (Player player in players)
				{
					// Catch checks run only when the first bounce lands inside the boundary
					// radius. The pick flags at the end of the loop are still cleared for every
					// player.
					if (player.playerRole == "fielder3" && this.bouncePoint.magnitude < Stadium.instance.BoundaryRadius)
					{
						Vector3 playerPosition = player.transform.position;

						// Example: 14 units away at speed 8 gives 14 / 7 + 0.3 = 2.3 s. That
						// fielder qualifies only if the ball takes longer than 2.3 s to reach this
						// height.
						this.fielderTimeToReachOneHandCatchPos =
							Vector3.Distance(playerPosition, ballPosForOneHandCatch) / (fielderRunningSpeed - 1) + 0.3f;

						this.fielderTimeToReachChestCatchPos =
							Vector3.Distance(playerPosition, ballPosForChestCatch) / (fielderRunningSpeed - 1) + 0.3f;

						this.fielderTimeToReachNormalCatchPos =
							Vector3.Distance(playerPosition, ballPosForNormalCatch) / (fielderRunningSpeed - 1) + 0.3f;

						// The three height tests are independent. All three compare against
						// minTimToReach from earlier fielders, because it is updated only after
						// all three, at the Mathf.Min step.
						if (this.fielderTimeToReachOneHandCatchPos < timeToCatchHeight1 &&
						    this.fielderTimeToReachOneHandCatchPos < this.minTimToReach)
						{
							this.canCatchPlayer = player;
							this.canBeCatched = true;
							this.fieldingStyleSelectedInFrameNumber = this.fielderUpdateFrameNo;
							// The shout is skipped when the fielder is almost already at the catch
							// point.
							if (fielderTimeToReachOneHandCatchPos > 0.2)
							{
								SfxPlayer.sp.playSound(SfxClips.sp.FielderSaysCatchIt, .7f);
							}
						}

						if (this.fielderTimeToReachChestCatchPos < timeToCatchHeight2 &&
						    this.fielderTimeToReachChestCatchPos < this.minTimToReach)
						{
							this.canCatchPlayer = player;
							this.canBeCatched = true;
							this.fieldingStyleSelectedInFrameNumber = this.fielderUpdateFrameNo;
							if (fielderTimeToReachChestCatchPos > 0.2)
							{
								SfxPlayer.sp.playSound(SfxClips.sp.FielderSaysCatchIt, .7f);
							}
						}

						if (this.fielderTimeToReachNormalCatchPos < timeToCatchHeight3 &&
						    this.fielderTimeToReachNormalCatchPos < this.minTimToReach)
						{
							this.canCatchPlayer = player;
							this.canBeCatched = true;
							this.fieldingStyleSelectedInFrameNumber = this.fielderUpdateFrameNo;
							if (fielderTimeToReachNormalCatchPos > 0.2)
							{
								SfxPlayer.sp.playSound(SfxClips.sp.FielderSaysCatchIt, .7f);
							}
						}

						if (this.canCatchPlayer == player)
						{
							// Takes the smallest time among heights this fielder actually beats;
							// failing heights count as MaxValue. Example: one-hand 1.8 qualifies,
							// chest 2.0 qualifies, normal 2.5 fails, so the minimum is 1.8 and
							// animation 1 is played.
							this.fielderMinTimeToCatchPos = Mathf.Min(
								this.fielderTimeToReachOneHandCatchPos < timeToCatchHeight1 ? this.fielderTimeToReachOneHandCatchPos : float.MaxValue,
								this.fielderTimeToReachChestCatchPos < timeToCatchHeight2 ? this.fielderTimeToReachChestCatchPos : float.MaxValue,
								this.fielderTimeToReachNormalCatchPos < timeToCatchHeight3 ? this.fielderTimeToReachNormalCatchPos : float.MaxValue);

							minTimToReach = this.fielderMinTimeToCatchPos;

							// Exact float equality holds because Mathf.Min returns one of the same
							// stored values.
							if (this.minTimToReach == this.fielderTimeToReachOneHandCatchPos)
							{
								this.animationNoToPlay = 1;

								this.fielderInterceptDirection =
									MyMath.setY(ballPosForOneHandCatch - player.transform.position, 0f).normalized;

								Vector3 ballDirection =
									(BallInformationHolder.ballInfo.ballPath.targetPosition -
									 BallInformationHolder.ballInfo.ballPath.startPosition).normalized;
								// The stored time uses full speed with no 0.3 offset, unlike the
								// estimate used for selection.
								float timeToReach = Vector3.Distance(playerPosition, ballPosForOneHandCatch) / fielderRunningSpeed;
								player.interceptionPointInfo.setValues(ballPosForOneHandCatch, ballDirection, timeToCatchHeight1,
									timeToReach, this.fielderInterceptDirection, player.transform.position);

								// Only the ground point is kept as bouncePoint. The interception
								// info above already holds the full height.
								ballPosForOneHandCatch.y = 0;
								this.bouncePoint = ballPosForOneHandCatch;
							}
							else if (this.minTimToReach == this.fielderTimeToReachChestCatchPos)
							{
								this.animationNoToPlay = 2;

								this.fielderInterceptDirection =
									MyMath.setY(ballPosForChestCatch - player.transform.position, 0f).normalized;

								Vector3 ballDirection =
									(BallInformationHolder.ballInfo.ballPath.targetPosition -
									 BallInformationHolder.ballInfo.ballPath.startPosition).normalized;
								float timeToReach = Vector3.Distance(playerPosition, ballPosForChestCatch) / fielderRunningSpeed;
								player.interceptionPointInfo.setValues(ballPosForChestCatch, ballDirection, timeToCatchHeight2,
									timeToReach, this.fielderInterceptDirection, player.transform.position);

								ballPosForChestCatch.y = 0;
								this.bouncePoint = ballPosForChestCatch;
							}
							else if (this.minTimToReach == this.fielderTimeToReachNormalCatchPos)
							{
								this.animationNoToPlay = 3;
								this.fielderInterceptDirection =
									MyMath.setY(ballPosForNormalCatch - player.transform.position, 0f).normalized;

								Vector3 ballDirection =
									(BallInformationHolder.ballInfo.ballPath.targetPosition -
									 BallInformationHolder.ballInfo.ballPath.startPosition).normalized;

								float timeToReach = Vector3.Distance(playerPosition, ballPosForNormalCatch) / fielderRunningSpeed;
								player.interceptionPointInfo.setValues(ballPosForNormalCatch, ballDirection, timeToCatchHeight3,
									timeToReach, this.fielderInterceptDirection, player.transform.position);

								ballPosForNormalCatch.y = 0;
								this.bouncePoint = ballPosForNormalCatch;
							}
						}
					}

					// Cleared for every roster player, fielder or not, before any pick is chosen.
					player.isDivingToGetBall = false;
					player.isSlidingToGetBall = false;
					player.isRunningPick = false;
					player.isReachEarlyNormalPick = false;
				}

				if (canBeCatched)
				{
					this.closestP = canCatchPlayer;
					this.closestP.CatchTheBall(this.bouncePoint, fielderRunningSpeed, timeToBounce, animationNoToPlay);
					// CancelWith stops the coroutine if this object is destroyed.
					Timing.RunCoroutine(_moveFieldersNeck(closestP.interceptionPointInfo.positionX0Z).CancelWith(gameObject));
					CommentryAudio.ca.playAudio(CommentrySoundPack.csp.ThisIsInTheAir);
				}
				else
				{
					// Ground interception first. If it leaves closestP null, the boundary chase is
					// used instead.
					findSelectClosestPlayer();
					if (this.closestP == null)
					{
						findSelectNearestPlayerToBoundary();
						Timing.RunCoroutine(_moveFieldersNeck(closestP.interceptionPointInfo.positionX0Z).CancelWith(gameObject));
					}
					else
					{
						Timing.RunCoroutine(_moveFieldersNeck(closestP.interceptionPointInfo.positionX0Z).CancelWith(gameObject));
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// After 0.2 s, sets the bowler's fld_movement to 0 or 1 when the target is on the +1 side and
	/// 2 or 3 otherwise, using the higher value when the ball is above 4. After another 0.1 s, the
	/// other players get 4 or 5 when the target is ahead and 0 to 3 when it is behind, using a 2.5
	/// height threshold.
	/// </summary>
	public IEnumerator<float> _moveFieldersNeck(Vector3 targetPosition)
	{
		yield return Timing.WaitForSeconds(.2f);
		Player bowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
		Vector3 ballDitrToBowler = targetPosition - bowler.transform.position;
		float dir = ballDirectionAngle(bowler.transform.forward, ballDitrToBowler, bowler.transform.up);
		bowler.animator.SetTrigger(AnHash.Fld_HeadMovement);

		if (dir > 0)
		{
			if (BallInformationHolder.ballInfo.myTransform.position.y > 4)
			{
				bowler.animator.SetFloat(AnHash.fld_movement, 1f);
			}
			else
			{
				bowler.animator.SetFloat(AnHash.fld_movement, 0);
			}
		}
		else
		{
			if (BallInformationHolder.ballInfo.myTransform.position.y > 4)
			{
				bowler.animator.SetFloat(AnHash.fld_movement, 3);
			}
			else
			{
				bowler.animator.SetFloat(AnHash.fld_movement, 2);
			}
		}

		yield return Timing.WaitForSeconds(.1f);

		// Uses the roster cached by FielderUpdate, so this must start after that call.
		for (int i = 0; i < players.Length; i++)
		{
			// Together with the closestP check below, this means the chosen fielder's animator is
			// never touched here. If the bowler is in the roster, his value set above is
			// overwritten in this loop.
			if (players[i].playerRole != "fielder3" && players[i] == closestP)
			{
				continue;
			}
			Vector3 ballDirToPlayer = targetPosition - players[i].transform.position;
			Vector3 ballDirToPlayerNormalized = ballDirToPlayer.normalized;
			if (players[i] != closestP)
			{
				if (Vector3.Dot(ballDirToPlayerNormalized, players[i].transform.forward) > 0)
				{
					players[i].animator.SetTrigger(AnHash.Fld_HeadMovement);

					float direction = ballDirectionAngle(players[i].transform.forward, ballDirToPlayer, players[i].transform.up);
					if (direction > 0)
					{
						players[i].animator.SetFloat(AnHash.fld_movement, 4);
					}
					else
					{
						players[i].animator.SetFloat(AnHash.fld_movement, 5);
					}
				}
				else
				{
					players[i].animator.SetTrigger(AnHash.Fld_HeadMovement);

					float direction = ballDirectionAngle(players[i].transform.forward, ballDirToPlayer, players[i].transform.up);

					if (direction > 0)
					{
						if (BallInformationHolder.ballInfo.myTransform.position.y > 2.5f)
						{
							players[i].animator.SetFloat(AnHash.fld_movement, 1f);
						}
						else
						{
							players[i].animator.SetFloat(AnHash.fld_movement, 0);
						}
					}
					else
					{
						if (BallInformationHolder.ballInfo.myTransform.position.y > 2.5f)
						{
							players[i].animator.SetFloat(AnHash.fld_movement, 3);
						}
						else
						{
							players[i].animator.SetFloat(AnHash.fld_movement, 2);
						}
					}
				}
			}
		}

		yield return Timing.WaitForSeconds(1.5f);

		// Faces the bowler 30% of the way from the target toward the batting wicket. For example,
		// target (40,0,0) and wicket (0,0,20) give (28,0,6).
		bowler.transform.LookAt(Vector3.Lerp(targetPosition, StdPositions.s.battingWicket.position, 0.3f));
	}

	/// <summary>
	/// Steps along the ball path in 0.05 s increments. It skips samples above 1.5 and stops once
	/// the ground point is within 1 unit of the boundary. The first fielder in roster order who can
	/// reach a sample with 0.4 s to spare wins. closestP stays null if nobody qualifies.
	/// </summary>
	public void findSelectClosestPlayer()
	{
		BallPath ballPath = BallInformationHolder.ballInfo.ballPath;
		float dur = 0;

		float minimumHeightOfBall = 1.5f;

		closestP = null;
		// The loop ends only by the return or the boundary break, so the sampled path must
		// eventually come down and reach that radius.
		for (int i = 0;; i++, dur += 0.05f)
		{
			Vector3 ballPosAtT = ballPath.getBallPositionAtT(dur);
			Vector3 ballPosXZAtT = MyMath.setY(ballPosAtT, 0f);

			if (ballPosAtT.y > minimumHeightOfBall)
			{
				continue;
			}

			if (ballPosXZAtT.magnitude > (Stadium.instance.BoundaryRadius - 1f))
			{
				break;
			}

			for (int j = 0; j < players.Length; j++)
			{
				if (players[j].playerRole != "fielder3")
				{
					continue;
				}
				// Example: a fielder 10 units away at speed 8 needs 1.25 s, so the sample at dur
				// 1.70 passes because 1.65 < 1.70.
				float timeToClosestPos = Vector3.Distance(players[j].transform.position, ballPosXZAtT) / (fielderRunningSpeed);

				if (timeToClosestPos + 0.4 < dur)
				{
					isPrimaryFielderSelected = true;
					closestP = players[j];

					this.fielderInterceptTime = dur;
					this.fielderInterceptPos = MyMath.setY(ballPosAtT, 0f);
					this.fielderInterceptDirection =
						MyMath.setY(ballPosAtT - this.closestP.transform.position, 0f).normalized;

					Vector3 ballDirection =
						(BallInformationHolder.ballInfo.ballPath.targetPosition - BallInformationHolder.ballInfo.ballPath.startPosition)
						.normalized;
					closestP.interceptionPointInfo.setValues(ballPosAtT, ballDirection, dur, timeToClosestPos, this.fielderInterceptDirection, this.closestP.transform.position);

					// Picks uniformly among possible animations: randomNo in 1..n chooses the n-th
					// flagged entry in anims order. When n is 0, randomNo is 1, and no entry is
					// flagged, so nothing executes.
					int n = findSelectPossibleFielding(this.closestP);
					int randomNo = UnityEngine.Random.Range(1, n + 1);
					int j2 = 0;
					int k = 0;
					while (j2 < this.anims.Length)
					{
						if (this.anims[j2].isAnimationPossible)
						{
							k++;
							if (k == randomNo)
							{
								this.anims[j2].Execute(this.closestP, this.fielderRunningSpeed);
							}
						}
						j2++;
					}
					return;
				}
			}
		}
	}
	/// <summary>
	/// Intersects the ball's ground direction, stretched to 85 units, with a radius-75 circle at
	/// the origin. It sends the nearest fielder at full speed and the second nearest at 75% speed
	/// toward that point. Fielders within 30 of the boundary centre use mode 1 with running
	/// disabled for one second; others use mode 2.
	/// </summary>
	public void findSelectNearestPlayerToBoundary()
	{
		Vector3 startPosition = BallInformationHolder.ballInfo.ballPath.startPosition;
		Vector3 targetPosition = BallInformationHolder.ballInfo.ballPath.targetPosition;
		Vector3 ballDirection = (targetPosition - startPosition).normalized;
		ballDirection = ballDirection * 85f;
		this.ballPosAtBoundary = this.getLineCircleIntersectionPoint(0f, 0f, 75f, startPosition, startPosition + ballDirection);
		float minDistance = float.MaxValue;
		float secondMinDistance = float.MaxValue;
		Player nearest = null;
		Player secondNearest = null;
		for (int i = 0; i < this.players.Length; i++)
		{
			if (this.players[i].playerRole == "fielder3")
			{
				float distance = Vector3.Distance(this.players[i].transform.position, this.ballPosAtBoundary);
				if (distance < minDistance)
				{
					minDistance = distance;
					nearest = this.players[i];
				}
			}
		}
		for (int j = 0; j < this.players.Length; j++)
		{
			if (this.players[j].playerRole == "fielder3")
			{
				float distance = Vector3.Distance(this.players[j].transform.position, this.ballPosAtBoundary);
				// A fielder at exactly the nearest distance is never taken as the second nearest.
				if (distance < secondMinDistance && minDistance != distance)
				{
					secondMinDistance = distance;
					secondNearest = this.players[j];
				}
			}
		}
		this.closestP = nearest;
		this.secondClosestP = secondNearest;
		// Ball time is found from the distance of the crossing point from the origin.
		float ballTimeToReach = BallInformationHolder.ballInfo.ballPath.getBallTimeToReach(this.ballPosAtBoundary.magnitude);
		float closestTimeToReach = minDistance / this.fielderRunningSpeed;
		Vector3 closestDirection = MyMath.setY(this.ballPosAtBoundary - this.closestP.transform.position, 0f).normalized;
		// Read before the setValues call below, so it reflects the interception point the fielder
		// held before this method ran.
		Vector3 closestOffset = this.closestP.interceptionPointInfo.positionX0Z - this.closestP.transform.position;
		float secondTimeToReach = secondMinDistance / this.fielderRunningSpeed;
		Vector3 secondDirection = MyMath.setY(this.ballPosAtBoundary - this.secondClosestP.transform.position, 0f).normalized;
		float closestSide = this.ballDirectionAngle(this.closestP.transform.forward, closestOffset, this.closestP.transform.up);
		this.closestP.interceptionPointInfo.setValues(this.ballPosAtBoundary, MyMath.setY(this.ballPosAtBoundary - startPosition, 0f).normalized, ballTimeToReach, closestTimeToReach, closestDirection, this.closestP.transform.position);
		this.secondClosestP.interceptionPointInfo.setValues(this.ballPosAtBoundary, MyMath.setY(this.ballPosAtBoundary - startPosition, 0f).normalized, ballTimeToReach, secondTimeToReach, secondDirection, this.secondClosestP.transform.position);
		if (Vector3.Distance(this.closestP.transform.position, Stadium.instance.boundaryCenterTransform.position) < 30f)
		{
			this.closestP.animator.SetBool(AnHash.disableRunning, true);
			if (closestSide > 0f)
			{
				this.closestP.animator.SetFloat(AnHash.xPosition, 0f);
			}
			else
			{
				this.closestP.animator.SetFloat(AnHash.xPosition, 1f);
			}
			this.closestP.followBallDirection(this.fielderRunningSpeed, 1);
		}
		else
		{
			this.closestP.followBallDirection(this.fielderRunningSpeed, 2);
		}
		if (Vector3.Distance(this.secondClosestP.transform.position, Stadium.instance.boundaryCenterTransform.position) < 30f)
		{
			this.secondClosestP.animator.SetBool(AnHash.disableRunning, true);
			// The second fielder's side value reuses closestSide, the nearest fielder's side.
			if (closestSide > 0f)
			{
				this.secondClosestP.animator.SetFloat(AnHash.xPosition, 0f);
			}
			else
			{
				this.secondClosestP.animator.SetFloat(AnHash.xPosition, 1f);
			}
			this.secondClosestP.secPFollowBallDirection(this.fielderRunningSpeed * 0.75f, 1);
		}
		else
		{
			this.secondClosestP.secPFollowBallDirection(this.fielderRunningSpeed * 0.75f, 2);
		}
		Timing.RunCoroutine(this.disableRunning().CancelWith(base.gameObject));
	}
	/// <summary>
	/// Runs one second after the boundary chase starts and re-enables running on both chasers.
	/// </summary>
	public IEnumerator<float> disableRunning()
	{
		yield return Timing.WaitForSeconds(1f);
		this.closestP.animator.SetBool(AnHash.disableRunning, false);
		this.secondClosestP.animator.SetBool(AnHash.disableRunning, false);
		yield break;
	}

	/// <summary>
	/// An entry passes its timing gate when the ball time, the fielder time and their difference
	/// each exceed that entry's minimums. The entry is then flagged by its own test, with catch
	/// types always false. Entries that fail the gate are cleared. The return value is the number
	/// flagged, which the random pick in findSelectClosestPlayer depends on.
	/// </summary>
	public int findSelectPossibleFielding(Player p)
	{
		InterceptionPoint interceptionPointInfo = p.interceptionPointInfo;

		int n = 0;

		for (int j2 = 0; j2 < this.anims.Length; j2++)
		{
			if (interceptionPointInfo.ballReachingTime > this.anims[j2].minBallTimeRequired
			    && interceptionPointInfo.fielderReachingTime > this.anims[j2].minFielderTimeRequired
			    && interceptionPointInfo.ballReachingTime - interceptionPointInfo.fielderReachingTime >
			    this.anims[j2].minDiffrenceInBallFielderReachTime)
			{
				bool flag;
				switch (this.anims[j2].fieldingType)
				{
					case FieldingAnimationType.NORMAL_REACH_EARLY_PICK:

						flag = this.canPlayerReachEarlyNormalPick(p);
						this.anims[j2].isAnimationPossible = flag;
						break;
					case FieldingAnimationType.RUNNING_PICK:
					{
						flag = this.canPlayerRunPick(p);
						this.anims[j2].isAnimationPossible = flag;
						break;
					}
					case FieldingAnimationType.SLIDE_PICK:
					{
						flag = this.canPlayerSlide(p);
						this.anims[j2].isAnimationPossible = this.canPlayerSlide(p);
						break;
					}
					case FieldingAnimationType.DIVE:
					{
						flag = this.canPlayerDive(p);
						this.anims[j2].isAnimationPossible = this.canPlayerDive(p);
						break;
					}
					case FieldingAnimationType.CATCH_LOW:
						this.anims[j2].isAnimationPossible = false;
						break;
					case FieldingAnimationType.CATCH_CHEST:
						this.anims[j2].isAnimationPossible = false;
						break;
					case FieldingAnimationType.CATCH_HIGH:
						this.anims[j2].isAnimationPossible = false;
						break;
					default:
						this.anims[j2].isAnimationPossible = false;
						break;
				}
				if (this.anims[j2].isAnimationPossible)
				{
					n++;
				}
			}
			else
			{
				this.anims[j2].isAnimationPossible = false;
			}
		}
		return n;
	}

	/// <summary>
	/// The time tested here is the interception's ball reaching time. A dive needs the point within
	/// radius 74 and beyond radius 25, more than 13 from the batting wicket, and at or below height
	/// 1. The ball must move more than 1 horizontally at that time. Ball and fielder directions
	/// must be far from parallel: |dot| &lt; 0.6 means an angle between about 53 and 127 degrees.
	/// </summary>
	public bool canPlayerDive(Player p)
	{
		InterceptionPoint interceptionPointInfo = p.interceptionPointInfo;
		float fielderReachingTime = p.interceptionPointInfo.ballReachingTime;
		Vector3 positionX0Z = interceptionPointInfo.positionX0Z;
		float velocityInX0ZAtT = BallInformationHolder.ballInfo.ballPath.getVelocityInX0ZAtT(fielderReachingTime);

		if (positionX0Z.magnitude > 74f)
		{
			return false;
		}
		else if (Mathf.Abs(Vector3.Dot(interceptionPointInfo.ballDirection, interceptionPointInfo.fielderDirection)) < 0.6f
		         && positionX0Z.magnitude > 25f && fielderReachingTime > 0.06f)
		{
			if ((positionX0Z - StdPositions.s.battingWicket.position).magnitude > 13f)
			{
				if (interceptionPointInfo.position.y > 1f)
				{
					return false;
				}
				else if (velocityInX0ZAtT > 1f)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A slide needs the ball at or below 0.7 and between radius 13 and 70, more than 12 from the
	/// batting wicket, and a ball time over 0.3. A positive dot means the ball moves the same way
	/// the fielder runs.
	/// </summary>
	public bool canPlayerSlide(Player p)
	{
		InterceptionPoint interceptionPointInfo = p.interceptionPointInfo;
		float fielderReachingTime = p.interceptionPointInfo.ballReachingTime;
		Vector3 positionX0Z = interceptionPointInfo.positionX0Z;

		if (interceptionPointInfo.position.y > .7f)
		{
			return false;
		}

		if (positionX0Z.magnitude < 70f)
		{
			if ((positionX0Z - StdPositions.s.battingWicket.position).magnitude > 12f
			    && positionX0Z.magnitude > 13f && fielderReachingTime > 0.3f
			    && Vector3.Dot(interceptionPointInfo.ballDirection, interceptionPointInfo.fielderDirection) >
			    0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Squared distances avoid roots: 2025 is 45², 324 is 18² and 16 is 4². A dot below -0.1 means
	/// the fielder runs against the ball's direction. The test fails while the batting side is
	/// taking a run or when isNormalorRunning came up true.
	/// </summary>
	public bool canPlayerRunPick(Player p)
	{
		InterceptionPoint interceptionPointInfo = p.interceptionPointInfo;
		float fielderReachingTime = p.interceptionPointInfo.fielderReachingTime;
		Vector3 positionX0Z = interceptionPointInfo.positionX0Z;

		if (BattingManager.bm.takingRun)
		{
			return false;
		}
		if (positionX0Z.sqrMagnitude < 2025)
		{
			if ((positionX0Z - StdPositions.s.battingWicket.position).sqrMagnitude > 324
			    && positionX0Z.sqrMagnitude > 16
			    && Vector3.Dot(interceptionPointInfo.ballDirection, interceptionPointInfo.fielderDirection) < -.1 &&
			    !isNormalorRunning)
			{
				if (interceptionPointInfo.position.y > 1)
				{
					return false;
				}
				return true;
			}
		}


		return false;
	}

	/// <summary>
	/// Always true, so this pick is possible whenever its timing gate in findSelectPossibleFielding
	/// passes.
	/// </summary>
	public bool canPlayerReachEarlyNormalPick(Player p)
	{
		return true;
	}

	/// <summary>
	/// Low catch covers interception heights up to 0.65.
	/// </summary>
	public bool canPlayerCatchLow(Player closestP)
	{
		InterceptionPoint interceptionPointInfo = closestP.interceptionPointInfo;

		if (interceptionPointInfo.position.y <= 0.65f)
		{
			return true;
		}

		return false;
	}


	/// <summary>
	/// Chest catch covers heights above 0.65 and up to 1.
	/// </summary>
	public bool canPlayerCtachOnChest(Player closestP)
	{
		InterceptionPoint interceptionPointInfo = closestP.interceptionPointInfo;

		if (interceptionPointInfo.position.y > 0.65f && interceptionPointInfo.position.y <= 1f)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns true only for heights above 1 and up to 1.3.
	/// </summary>
	public bool canPlayerCatchHigh(Player closestP)
	{
		InterceptionPoint interceptionPointInfo = closestP.interceptionPointInfo;

		if (interceptionPointInfo.position.y <= 1f && interceptionPointInfo.position.y > 0.65f)
		{
			BallInformationHolder.ballInfo.ballPath.timeForBallToReachCatchHeight(Random.Range(.65f, 1f));
		}

		if (interceptionPointInfo.position.y > 1f && interceptionPointInfo.position.y <= 1.3f)
		{
			return true;
		}

		return false;
	}

	public void assignPositions()
	{
		assignFielderPositions(Match.mmd.currentInnings.bowlingTeam.rosterPlayers, currentArrangement);
	}

	public void moveToFieldingPositions()
	{
		setArrangement(Match.mmd.currentInnings.bowlingTeam.rosterPlayers, currentArrangement);
	}

	public void moveToFieldingPositionsInstantly()
	{
		setArrangementInstantly(Match.mmd.currentInnings.bowlingTeam.rosterPlayers, currentArrangement);
	}

	/// <summary>
	/// Gives the k-th fielder the k-th position in roster order and links player and position both
	/// ways. The arrangement needs at least as many positions as there are fielders.
	/// </summary>
	public void assignFielderPositions(Player[] players, FieldArrangement fa)
	{
		currentArrangement = fa;
		int i = 0;
		int k = 0;
		while (i < players.Length)
		{
			Player player = players[i];
			if (player.playerRole == "fielder3")
			{
				player.resetFielder();
				player.assignAnimatorRole("fielder3");
				player.fieldPosition = fa.fieldPositions[k];
				fa.fieldPositions[k].player = player;
				k++;
			}
			i++;
		}
	}

	/// <summary>
	/// Each fielder moves to the fieldPosition already stored on the player, so
	/// assignFielderPositions must have run first. NORMAL positions use a separate placement call.
	/// </summary>
	public void setArrangementInstantly(Player[] players, FieldArrangement fa)
	{
		foreach (Player player in players)
		{
			if (player.playerRole == "fielder3")
			{
				player.resetFielder();
				player.assignAnimatorRole("fielder3");
				bool flag = player.fieldPosition.positionName != PositionName.NORMAL;
				if (flag)
				{
					player.goToFieldingPositionInstantly();
				}
				else
				{
					player.goToFieldingPositionInstantlyNormal(player.transform);
				}
			}
		}
	}

	public void setArrangement(Player[] players, FieldArrangement fa)
	{
		foreach (Player player in players)
		{
			if (player.playerRole == "fielder3")
			{
				player.assignAnimatorRole("fielder3");
				player.goToFieldingPosition();
			}
		}
	}

	/// <summary>
	/// Works in the XZ plane. Points on the segment are start + t·(end - start), and substituting
	/// into the circle gives a·t² + b·t + c = 0. The larger root is taken. Example: start (0,0,0),
	/// end (0,0,85), radius 75 gives a = 7225, b = 0, c = -5625, a square root of 12750 and t ≈
	/// 0.882, so the point is (0,0,75).
	/// </summary>
	private Vector3 getLineCircleIntersectionPoint(float centerInX, float centerInY, float radius, Vector3 startingPoint,
		Vector3 endPoint)
	{
		float dx = endPoint.x - startingPoint.x;
		float dz = endPoint.z - startingPoint.z;
		float a = dx * dx + dz * dz;
		float b = 2f * (dx * (startingPoint.x - centerInX) + dz * (startingPoint.z - centerInY));
		float c =
			(startingPoint.x - centerInX) * (startingPoint.x - centerInX) +
			(startingPoint.z - centerInY) * (startingPoint.z - centerInY) - radius * radius;
		float discriminant = b * b - 4f * a * c;
		// A near-zero-length segment or a line that misses the circle yields a NaN vector.
		if (a <= 1E-07f || discriminant < 0f)
		{
			return new Vector3(float.NaN, float.NaN, float.NaN);
		}
		if (discriminant == 0f)
		{
			float tangentT = -b / (2f * a);
			return new Vector3(startingPoint.x + tangentT * dx, 0f, startingPoint.z + tangentT * dz);
		}
		float t = (-b + Mathf.Sqrt(discriminant)) / (2f * a);
		if (t > 0f && t < 1f)
		{
			return new Vector3(startingPoint.x + t * dx, 0f, startingPoint.z + t * dz);
		}

		// When the crossing lies outside the segment, the result is the start point's direction
		// scaled to length 65.
		return startingPoint.normalized * 65f;
	}

	private float selectedFielderValue;
	/// <summary>
	/// Ground interception point set by findSelectClosestPlayer.
	/// </summary>
	public UnityEngine.Vector3 fielderInterceptPos;
	public float fielderInterceptTime;
	/// <summary>
	/// Flat unit direction from the chosen fielder to the interception point, set by both the catch
	/// path and the ground path.
	/// </summary>
	public UnityEngine.Vector3 fielderInterceptDirection;
	private bool isPrimaryFielderSelected;
	private Player selectedFielder;

	private UnityEngine.Vector3 positionLastFrame;

	public enum PickType
	{
		Ground,
		RunningPick,
		NormalPick,
		SlidePick,
		DivePick
	}
}
