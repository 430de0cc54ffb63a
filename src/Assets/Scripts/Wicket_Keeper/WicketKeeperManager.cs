/*
 * Drives the wicket keeper through each delivery. It lines the keeper up with the incoming ball,
 * collects a ball the batsman missed and checks it for a wide, and on a return throw catches the
 * ball and may break the stumps for a run out. wicketKeeperUpdate is the per-frame entry point and
 * branches on the innings state string, while changeStateTo prepares the return-throw state by
 * picking a stumping action and moving the keeper. Progress is kept in private flags and counters
 * that IdleAnimation and resetVariables clear between balls. Most steps wait for an animator
 * normalizedTime threshold so that each one fires once as the animation plays. The ball is
 * parented to the keeper's hand while it is carried, then released as a free rigidbody when the
 * stumps are hit.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Reached through the static wkm. It has no per-frame callback of its own and acts when
/// wicketKeeperUpdate and the other public methods are called.
/// </summary>
public class WicketKeeperManager : MonoBehaviour {

	public Transform keperPosition;	
	public Transform keeperTrigger;
	public State caughtBall = new State ();
	public GameObject sphereBallTempa;

	/// <summary>
	/// Assigned in Awake, so with more than one instance the last one to wake wins.
	/// </summary>
	public static WicketKeeperManager wkm;
	/// <summary>
	/// Overwritten from the bowling team on every wicketKeeperUpdate call. changeStateTo and
	/// IdleAnimation read it, so they depend on that update having run at least once.
	/// </summary>
	public Player keeper;

	private Innings innings;
	private Team battingTeam;

	/// <summary>
	/// Set once a ball with no bat contact passes keeperTrigger. While it is true, later
	/// balldelivered_3 frames run gettingBallWhenPlayerMisses instead of strafing.
	/// </summary>
	private bool playerMissedBall;
	/// <summary>
	/// Seconds accumulated by IdleAnimation. Once it reaches 0.25 the keeper is sent back a single
	/// time. It is reset to 0 at bowlerRuning_2.
	/// </summary>
	private float tempNum;
	public Vector3 offsetHand;
	/// <summary>
	/// A value of -1 means the missed-ball collection has not started. gettingBallWhenPlayerMisses
	/// sets it to 0 on its first call and back to -1 when it finishes.
	/// </summary>
	private float holdTime = -1f;
	private Vector3 tempPosition;

	/// <summary>
	/// First-frame marker for the run-out path of catchingCode. At 0 that frame only clears flags
	/// and increments it. j does the same for the plain catch path.
	/// </summary>
	private int i;
	private int j;
	/// <summary>
	/// True once the ball has been parented to the keeper's hand, so the snap and reparent happen
	/// only once per catch.
	/// </summary>
	private bool madeChild;
	private bool tryStumping;
	private bool testedStumpingNeed;
	private bool playStumpingAnimation;
	/// <summary>
	/// Guards changeKeeperPosition in IdleAnimation so the keeper is sent back once per ball.
	/// </summary>
	private bool runOnlyOnce;
	public State stumping;	

	public bool rotateToWicket;
	public float rotateToWicketAccum;
	public bool checkedIfStumpSuccessful;
	/// <summary>
	/// Set after a stump attempt that leaves a batsman out. While it is true, catchingCode is no
	/// longer called and the celebration countdown runs. changeStateTo clears it.
	/// </summary>
	public bool catchingAndStumpingCompletedCanHaltForCelebration;
	public Vector3 throwAtFromPlayer;
	private bool animPlaying;

	/// <summary>
	/// Stump-trigger flag used only by closeRunningStump. tryStumping plays the same role in
	/// catchingCode.
	/// </summary>
	private bool tryStumping2;
	private int halfChanceRandom;
	/// <summary>
	/// Makes the random appeal-or-finish choice in catchingCode happen once per ball.
	/// </summary>
	private bool runOnlyOnceNotTakingRun;

	private Vector3 dir;
	private Quaternion toRotate;
	/// <summary>
	/// Set to 5 by changeStateTo and counted down during the celebration branch of
	/// wicketKeeperUpdate.
	/// </summary>
	private float celebrationTimer;
	public void Awake()
	{
		wkm = this;
	}

	void Start () 	{
	}

	/// <summary>
	/// Called every frame with the current innings state. innings, keeper and battingTeam are
	/// refreshed first so that every helper reads the current players.
	/// </summary>
	public void wicketKeeperUpdate(string currentState)
	{
		innings = Match.mmd.currentInnings;
		keeper = innings.bowlingTeam.wicketKeeper;
		battingTeam = innings.battingTeam;
		// Readies the keeper for the next ball and clears per-delivery flags. The switch to ready
		// happens only if the animator is still in idleStanding.
		if (currentState == "bowlerRuning_2") 
		{
			playerMissedBall = false;
			if ( keeper.animator.GetCurrentAnimatorStateInfo(0).IsName("WicketKeeper Machine.idleStanding"))
			{
				keeper.animator.SetBool (AnHash.WK_ready , true);
				keeper.animator.SetBool (AnHash.WK_idle , false);
			}
			keeper.animator.SetBool (AnHash.WK_Strafing , false);
			keeper.animator.SetFloat (AnHash.WK_staffingPos , 0f);		
			runOnlyOnce = false;
			tempNum = 0f;	
		} 
		else if (currentState == "balldelivered_3") 
		{
			if (playerMissedBall) 
			{
				FieldManager.fm.makeFielderIdle();
				gettingBallWhenPlayerMisses ();
			} 
			else 
			{
				// Acts only while the keeper is more than 5 units further along z than the ball,
				// that is, while the ball is still coming.
				if (keeper.transform.position.z - 5f > BallInformationHolder.ballInfo.transform.position.z) 
				{
					// Predicted ball x at the keeper's z minus the keeper's x. For example, ball
					// at 0.4 and keeper at 0.1 gives 0.3, which is past the 0.1 dead zone, so the
					// keeper strafes.
					float diff = BallDeliverer.bd.ballPositionAtZ (keeper.transform.position.z).x - keeper.transform.position.x;
					if (diff > 0.1f || diff < -0.1f) {
						keeper.wkEnterStrafefTo (diff);
					} 
					else if(keeper.transform.position.z-BallInformationHolder.ballInfo.transform.position.z <15f && !BallInformationHolder.ballInfo.ballchar.isHitByLeg ) 
					{
						keeper.animator.SetBool (AnHash.WK_Strafing , false);
						keeper.animator.SetFloat (AnHash.WK_staffingPos , 0f);
						keeper.animator.SetBool (AnHash.WK_CatchTrigger , true);
					}
				}


				// With no bat contact the runner is held idle. Once the ball's z passes
				// keeperTrigger, the delivery counts as missed: the wide check runs and the power
				// meter is hidden.
				if (!BallInformationHolder.ballInfo.ballchar.isStruckByBat)
				{
					Match.mmd.currentInnings.battingTeam.runner.animator.SetTrigger (AnHash.makeRunnerIdle);
					Match.mmd.currentInnings.battingTeam.runner.animator.ResetTrigger (AnHash.runnerAlert);

					if (BallInformationHolder.ballInfo.transform.position.z > keeperTrigger.position.z)
					{
						checkForWide ();
						playerMissedBall = true;
						PowerMeter.pm.hide();
						keeper.animator.SetBool (AnHash.WK_Strafing , false);
					}
				}
			}
		}
		else if (currentState == "ballHitTravelling_5")
		{
			// IdleAnimation runs every frame while the hit ball travels, clearing the catching
			// state ready for the return throw.
			IdleAnimation ();
		} 
		else if (currentState == "ballReturningBack_6")
		{	
			// When a run is being taken, catching starts at the distance set by the chosen
			// stumping action; otherwise it starts within 8 units. The umpire is released once the
			// ball is within 0.02 or 0.2 units on XZ respectively.
			if (BattingManager.bm.takingRun)
			{
				if (MyMath.DistanceXZ (BallInformationHolder.ballInfo.transform.position , keeper.transform.position) < WK_StumpingAction.cachedStumpingAction.startCatchingCodeDiff && !catchingAndStumpingCompletedCanHaltForCelebration)
				{
					catchingCode ();
					if (MyMath.DistanceXZ (BallInformationHolder.ballInfo.transform.position , keeper.transform.position) < 0.02f)
						Umpire.ump.makeUmpireIdleOrReady ();
				}
			} 
			else 
			{
				if (MyMath.DistanceXZ (BallInformationHolder.ballInfo.transform.position , keeper.transform.position) < 8f  && !catchingAndStumpingCompletedCanHaltForCelebration)
				{
					catchingCode ();					
					if (MyMath.DistanceXZ (BallInformationHolder.ballInfo.transform.position , keeper.transform.position) < 0.2f)
						Umpire.ump.makeUmpireIdleOrReady ();
				}
				Match.mmd.currentInnings.battingTeam.runner.animator.SetTrigger (AnHash.makeRunnerIdle);
				Match.mmd.currentInnings.battingTeam.runner.animator.ResetTrigger (AnHash.runnerAlert);
			}

			
			if (catchingAndStumpingCompletedCanHaltForCelebration)
			{
				// The timer starts at 5, so the first celebration frame passes the check. The
				// appeal fires and the timer drops to 3, which stops it firing again. About 3
				// seconds later the timer falls below 0 and the next ball begins.
				if (celebrationTimer > 4f)
				{
					celebrationTimer = 3f;
					keeper.animator.SetTrigger (AnHash.WK_appeal);
					Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetTrigger (AnHash.BL_Celebration);
					FieldManager.fm.makeAllFieldersClap();
					Debug.Log ("WICKET keeper stumping:::::  Umpire.ump.makeUmpireIdleOrReady()");
					Umpire.ump.makeUmpireIdleOrReady ();
				}

				celebrationTimer -= Time.deltaTime;

				if (celebrationTimer < 0f)
				{									
					Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();
				}							

				// Starts the turn toward the umpire once and stops the keeper's look-at coroutine
				// so that the two do not both drive the rotation.
				if (rotateToWicket)
				{
					StartCoroutine (rotateKeeper ());
					rotateToWicket = false;
					if (keeper.lookAtTargetRoutineRefrence != null) 
					{
						StopCoroutine(keeper.lookAtTargetRoutineRefrence);
						keeper.lookAtTargetRoutineRefrence = null;
					}
				}
			}
		}
	}


	/// <summary>
	/// Clears every catching and stumping flag, including checkedIfStumpSuccessful and
	/// tryStumping2, which resetVariables leaves alone. The keeper is returned to position after
	/// 0.25 s of accumulated frames.
	/// </summary>
	public void IdleAnimation()
	{
		keeper.animator.SetBool (AnHash.WK_Strafing , false);
		keeper.animator.SetBool (AnHash.WK_idle , true);
		keeper.animator.SetBool (AnHash.WK_ready , false);
		keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);

        rotateToWicket = false;
		rotateToWicketAccum = 0f;
		animPlaying = false;

		checkedIfStumpSuccessful = false;
		runOnlyOnceNotTakingRun = false;
		i = 0;
		j = 0;
		playStumpingAnimation = false;
		tryStumping2 = false;
		
		if (tempNum >= 0.25f) 
		{			
			
			if (!runOnlyOnce) 
			{
				runOnlyOnce = true;
				changeKeeperPosition ();
			}
		} 
		else 
		{
			tempNum += Time.deltaTime;
			keeper.animator.SetFloat (AnHash.speed , 3f);		
		}
	}



	/// <summary>
	/// Runs every frame while the returning ball is near the keeper. The run-out path applies when
	/// the run button has been pressed and both batsman and runner have botEdge z below the batting
	/// crease z; it ends in closeRunningStump and returns. Every other case falls through to the
	/// plain catch path below.
	/// </summary>
	public void catchingCode()
	{
		if (BattingManager.bm.runBtnClickCount > 0)
		{
			if (battingTeam.currentBatsman.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
			{
				if (battingTeam.runner.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
				{
					if (i == 0)
					{
						tryStumping = false;
						madeChild = false;
						testedStumpingNeed = false;
						i++;
					}
					else if (Vector3.Distance (keeper.ballingHandPosition.position , BallInformationHolder.ballInfo.transform.position) < WK_StumpingAction.cachedStumpingAction.startStumpingAnimationDiff)
					{
						// Inside startStumpingAnimationDiff of the keeper's hand the run button is
						// disabled. The stumping animation is triggered once, and only if both
						// players are still short of the crease by botEdge z.
						BatsmanInputProcessor.bip.canRunButtonFunction = false;
						if (!playStumpingAnimation && !tryStumping)
						{
							if (!(battingTeam.currentBatsman.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
							{
								if (!(battingTeam.runner.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
								{
									tryStumping = true;
									keeper.animator.SetBool (AnHash.WK_idle , true);
									playStumpingAnimation = true;
									keeper.animator.SetTrigger (WK_StumpingAction.cachedStumpingAction.animationTrigger);
									animPlaying = true;
								}
							}
						}
						// Inside makeBallChildDiff, or once the stump has been checked, the ball
						// is snapped and parented a single time. After that the code waits for the
						// stumping state to pass stumpingTime.
						if (Vector3.Distance (keeper.ballingHandPosition.position , BallInformationHolder.ballInfo.transform.position) < WK_StumpingAction.cachedStumpingAction.makeBallChildDiff || checkedIfStumpSuccessful)
						{
							if (!madeChild)
							{
								BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
								BallInformationHolder.ballInfo.transform.parent = keeper.ballingHandPosition;		
								madeChild = true;		// we dont want to make ball child every frame...
								BatsmanInputProcessor.bip.canRunButtonFunction = false;
							} 
							else if (keeper.animator.GetCurrentAnimatorStateInfo (0).IsName (WK_StumpingAction.cachedStumpingAction.stateNameInAimator))
							{
								if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > WK_StumpingAction.cachedStumpingAction.stumpingTime && tryStumping)
								{
									if (!checkedIfStumpSuccessful)
									{
										// Breaking the stumps happens once. The ball is
										// unparented, made a free rigidbody and given a velocity
										// change of 2 along +z.
										checkedIfStumpSuccessful = true;
										BallInformationHolder.ballInfo.transform.parent = null;
										BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody();
										BallInformationHolder.ballInfo.GetComponent<Rigidbody> ().AddForce (Vector3.forward * 2f , ForceMode.VelocityChange);

										keeper.animator.SetBool (AnHash.WK_idle , true);
										keeper.animator.SetBool (AnHash.WK_ready , false);
										keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);

										// The crease test repeats here because the players have
										// moved since the animation was triggered. If the run
										// count is 0, it is cleared instead.
										if (BattingManager.bm.runBtnClickCount > 0)
										{
											if (battingTeam.currentBatsman.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
											{
												if (battingTeam.runner.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
												{
													BallInformationHolder.ballInfo.ballchar.isWicket = true;
													BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.RUNOUT;
													SfxPlayer.sp.playSound (SfxClips.sp.commGoneRunOut);
													CommentryAudio.ca.BattingRunOut ();
													StadiumBanners.instance.assignMat(1);
													SfxPlayer.sp.playSound (SfxClips.sp.Drums [0],0.6f);
													StadiumBanners.instance.assignMat(4);

													// The player farther from the batting crease
													// position is kept safe. For example, a batsman 6
													// units away and a runner 2 units away puts the
													// runner out.
													if (Vector3.Distance(battingTeam.currentBatsman.transform.position , StdPositions.s.battingCrease.position) > Vector3.Distance(battingTeam.runner.transform.position , StdPositions.s.battingCrease.position))
													{
														battingTeam.runner.setOut(BallInformationHolder.ballInfo.ballchar);
														WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
													}
													else
													{
														battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
														WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
													}
												}
											}
										}
										else 
										{
											BattingManager.bm.runBtnClickCount = 0;
										}
									}

									if (keeper.animator.GetCurrentAnimatorStateInfo (0).IsName (WK_StumpingAction.cachedStumpingAction.stateNameInAimator))
									{
										// Past timeToChangeStateAfterStumping the counters are
										// reset. If someone is out, the celebration flag and
										// rotateToWicket are set so that wicketKeeperUpdate takes
										// over; otherwise the next ball begins.
										if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > WK_StumpingAction.cachedStumpingAction.timeToChangeStateAfterStumping)
										{											
											resetVariables ();						
											if (battingTeam.runner.isOut || battingTeam.currentBatsman.isOut)
											{
												if (rotateToWicket)
												{
													StartCoroutine (rotateKeeper ());
													rotateToWicket = false;
													if (keeper.lookAtTargetRoutineRefrence != null) 
													{
														StopCoroutine(keeper.lookAtTargetRoutineRefrence);
														keeper.lookAtTargetRoutineRefrence = null;
													}
												}
												catchingAndStumpingCompletedCanHaltForCelebration = true;
												rotateToWicket = true;
											} 
											else
											{
												Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();
											}
										}
									}
								}
							}
						}
						else if (MyMath.DistanceXZ (BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 1.2f)
						{
							// Inside 1.2 units on XZ, but not yet at the hand, the ball is pinned
							// to the hand position each frame without being parented.
							BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
						}
					} 
					else if (MyMath.DistanceXZ (BallInformationHolder.ballInfo.transform.position, keeper.transform.position) < 1.2f)
					{
						BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
					}

					// closeRunningStump runs every frame of this path. The return keeps the plain
					// catch logic below from also acting on the same frame.
					closeRunningStump ();
					return;
				}
			}
		}

		if(rotateToWicket)
		{
			// Turns the keeper toward -z. The blend factor grows by 10 per second and is clamped,
			// so it reaches 1 after 0.1 s of frames.
			rotateToWicketAccum += Time.deltaTime*10f;
			keeper.transform.rotation = Quaternion.Slerp (transform.rotation , Quaternion.LookRotation (Vector3.back ) , Mathf.Clamp01(rotateToWicketAccum));
		}
		
		// First frame of the plain path. It runs only if no stumping animation has started; it
		// sets the catch trigger and clears flags.
		if (j == 0 && !animPlaying) 
		{			
			keeper.animator.SetBool (AnHash.WK_CatchTrigger , true);
			tryStumping = false;
			madeChild = false;
			testedStumpingNeed = false;
			j++;
		}
		else
		{	
			if (playStumpingAnimation && tryStumping)
			{
				if (keeper.animator.GetCurrentAnimatorStateInfo (0).IsName (WK_StumpingAction.cachedStumpingAction.stateNameInAimator))
				{					
					if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.7f)
					{
						// Random.Range with int bounds returns 0 or 1. Case 0 appeals and starts
						// the celebrations; case 1 returns the keeper to idle and starts the next
						// ball.
						halfChanceRandom = Random.Range(0,2);
						if (!runOnlyOnceNotTakingRun)
						{							
							switch(halfChanceRandom)
							{
							case 0:
                                if (rotateToWicket)
								{
                                    StartCoroutine (rotateKeeper ());
                                    rotateToWicket = false;
									if (keeper.lookAtTargetRoutineRefrence != null) 
									{
										StopCoroutine(keeper.lookAtTargetRoutineRefrence);
										keeper.lookAtTargetRoutineRefrence = null;
									}
								}								
								keeper.animator.SetTrigger (AnHash.WK_appeal);							
								Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetTrigger (AnHash.BL_Celebration);
                                FieldManager.fm.makeAllFieldersClap();
								break;

							case 1:
								
								keeper.animator.SetBool (AnHash.WK_idle , true);
								keeper.animator.SetBool (AnHash.WK_ready , false);
								keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);
                                Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();
								break;

							default:
								
								keeper.animator.SetBool (AnHash.WK_idle , true);
								keeper.animator.SetBool (AnHash.WK_ready , false);
								keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);
                                Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();
								break;
							}
                            runOnlyOnceNotTakingRun = true;
						}
					}
				}
			}

			if ( playStumpingAnimation && tryStumping)
			{
				// With a batsman out, once the Appeal animation passes 95% control passes to the
				// Umpire_8 state.
				if (battingTeam.runner.isOut  || battingTeam.currentBatsman.isOut )
				{
					if ( keeper.animator.GetCurrentAnimatorStateInfo (0).IsName ("WicketKeeper Machine.Appeal"))
					{
						if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.95f)
						{
							Match.mmd.currentInnings.inningStates = "Umpire_8";
							return;
						}
					}
				}
			}

			// With nobody out, the first time the Appeal animation passes 95% the ball is marked
			// isNotRunOut and the celebration flag is cleared. The umpire state is then entered,
			// so a failed appeal also reaches the umpire.
			if ( !BallInformationHolder.ballInfo.ballchar.isNotRunOut && playStumpingAnimation && tryStumping  && !battingTeam.runner.isOut  && !battingTeam.currentBatsman.isOut )
			{
				if ( keeper.animator.GetCurrentAnimatorStateInfo (0).IsName ("WicketKeeper Machine.Appeal"))
				{
					if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.95f)
					{
						BallInformationHolder.ballInfo.ballchar.isNotRunOut = true;
						catchingAndStumpingCompletedCanHaltForCelebration = false;
						Match.mmd.currentInnings.inningStates = "Umpire_8";
						return;
					}
				}
			}


			// A ball within 0.02 units of the hand, or an already-checked stump, counts as caught;
			// the reparent below happens once.
			if (Vector3.Distance (keeper.ballingHandPosition.position , BallInformationHolder.ballInfo.transform.position) < 0.02f || checkedIfStumpSuccessful)
			{
				BatsmanInputProcessor.bip.canRunButtonFunction = false;
				if (!madeChild)
				{
					BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
					BallInformationHolder.ballInfo.transform.parent = keeper.ballingHandPosition;		
					madeChild = true;		// we dont want to make ball child every frame...
					BatsmanInputProcessor.bip.canRunButtonFunction = false;
				} 
				else
				{
					// When no run is being taken, a stump attempt is triggered only if both
					// players are short of the crease by both transform z and botEdge z.
					if (!BattingManager.bm.takingRun && !tryStumping )
					{
						if (!(battingTeam.currentBatsman.transform.position.z > StdPositions.s.battingCrease.position.z || battingTeam.runner.transform.position.z > StdPositions.s.battingCrease.position.z) )
						{

							if (!(battingTeam.currentBatsman.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
							{
								if (!(battingTeam.runner.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
								{
									tryStumping = true;

				
									keeper.animator.SetTrigger (AnHash.WK_StumpTrigger);
								}

							}
						}
					}

					if (keeper.animator.GetCurrentAnimatorStateInfo (0).IsName ("WicketKeeper Machine.WKCatchToStump"))
					{
						// Past 70% of WKCatchToStump with no stump attempt, the catch is clean.
						// Flags are reset, the ball is released from the hand, caughtBall is
						// marked and the next ball begins.
						if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.7f && !tryStumping)
						{
							i = 0;
							tryStumping = false;
							madeChild = false;
							testedStumpingNeed = false;
							BallInformationHolder.ballInfo.transform.parent = null;


							keeper.animator.SetBool (AnHash.WK_idle , true);
							keeper.animator.SetBool (AnHash.WK_ready , false);
							keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);
							caughtBall.b = true;

							Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();
						}
					}
				}
			} 
			else if (MyMath.DistanceXZ (BallInformationHolder.ballInfo.transform.position , keeper.transform.position) < 1.2f)
			{
				// Same 1.2-unit pinning as in the run-out path, used until the ball reaches the
				// hand.
				BallInformationHolder.ballInfo.transform.position = keeper.ballingHandPosition.position;
			}
		}
	}



	/// <summary>
	/// Called every frame of the run-out path in catchingCode. Past 35% of WKCatchToStump with the
	/// ball in hand, it triggers the stump once if both players are short of the crease. Past 50%
	/// it breaks the stumps once, using the same out rules as catchingCode.
	/// </summary>
	public void closeRunningStump ()
	{
		if (keeper.animator.GetCurrentAnimatorStateInfo (0).IsName ("WicketKeeper Machine.WKCatchToStump"))
		{
			if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.35f && madeChild)
			{
				if (!tryStumping2)
				{			
					if (!(battingTeam.currentBatsman.transform.position.z > StdPositions.s.battingCrease.position.z || battingTeam.runner.transform.position.z > StdPositions.s.battingCrease.position.z))
					{
						if (!(battingTeam.currentBatsman.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z ))
						{
							if (!(battingTeam.runner.bf.botEdge.position.z > StdPositions.s.battingCrease.position.z))
							{
								tryStumping2 = true;								

								keeper.animator.SetTrigger (AnHash.WK_StumpTrigger);
						 	}
						}
					}
				}

				if (keeper.animator.GetCurrentAnimatorStateInfo (0).IsName ("WicketKeeper Machine.WKCatchToStump"))
				{
					if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.5f && tryStumping2)
					{
						if (!checkedIfStumpSuccessful)
						{
							// Checked once. The ball is released with a velocity change of 2 along
							// +z, and the out player is chosen by distance from the crease as in
							// catchingCode.
							checkedIfStumpSuccessful = true;
							BallInformationHolder.ballInfo.transform.parent = null;
							BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody();
							BallInformationHolder.ballInfo.GetComponent<Rigidbody> ().AddForce (Vector3.forward * 2f , ForceMode.VelocityChange);

							keeper.animator.SetBool (AnHash.WK_idle , true);
							keeper.animator.SetBool (AnHash.WK_ready , false);
							keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);

							if (battingTeam.currentBatsman.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
							{
								if (battingTeam.runner.bf.botEdge.position.z < StdPositions.s.battingCrease.position.z)
								{
									BallInformationHolder.ballInfo.ballchar.isWicket = true;
									BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.RUNOUT;
									SfxPlayer.sp.playSound (SfxClips.sp.commGoneRunOut);
									CommentryAudio.ca.BattingRunOut ();
									StadiumBanners.instance.assignMat(1);
									SfxPlayer.sp.playSound (SfxClips.sp.Drums [0],0.6f);
									StadiumBanners.instance.assignMat(4);

									if (Vector3.Distance(battingTeam.currentBatsman.transform.position , StdPositions.s.battingCrease.position) > Vector3.Distance(battingTeam.runner.transform.position , StdPositions.s.battingCrease.position))
									{
										battingTeam.runner.setOut(BallInformationHolder.ballInfo.ballchar);
										WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
									}
									else
									{
										battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
										WicketCollider.wcl.wickets.SetTrigger(AnHash.WicketBreakCenter);
									}
								}
							}
						}


						if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.5f)
						{
							// Setting rotateToWicket first makes the out branch below start
							// rotateKeeper straight away. It is then set true again for the
							// celebration branch of wicketKeeperUpdate.
							rotateToWicket = true;
	
							
							resetVariables ();							
							if (battingTeam.runner.isOut || battingTeam.currentBatsman.isOut)
							{
								if (rotateToWicket)
								{
									StartCoroutine (rotateKeeper ());
									rotateToWicket = false;
									if (keeper.lookAtTargetRoutineRefrence != null) 
									{
										StopCoroutine(keeper.lookAtTargetRoutineRefrence);
										keeper.lookAtTargetRoutineRefrence = null;
									}
								}
								catchingAndStumpingCompletedCanHaltForCelebration = true;
								rotateToWicket = true;
							} 
							else 
							{
								Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();

							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns both path counters to their first-frame step and clears catch progress. tryStumping2
	/// and checkedIfStumpSuccessful are not touched here; IdleAnimation clears them.
	/// </summary>
	public void resetVariables()
	{
		i = 0;
		j = 0;
		caughtBall.b = true;
		madeChild = false;
		tryStumping = false;
		testedStumpingNeed = false;
	}

	/// <summary>
	/// Called every frame while playerMissedBall is true. On the first call it releases the catch,
	/// stump and ready bools if the ball bowled the batsman, or if WKCatchToStump is past 90%.
	/// </summary>
	public void gettingBallWhenPlayerMisses()
	{
		if (holdTime < 0)
		{
			holdTime = 0;
			if (keeper.animator.GetCurrentAnimatorStateInfo (0).IsName ("WicketKeeper Machine.WKCatchToStump"))
			{
				if (keeper.animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.9f && BallInformationHolder.ballInfo.ballchar.outType != OUT_TYPE.BOLD)
				{
					keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);
					keeper.animator.SetBool (AnHash.WK_StumpTrigger , false);
					keeper.animator.SetBool (AnHash.WK_ready , false);
				}
			}
			if (BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.BOLD)
			{
				keeper.animator.SetBool (AnHash.WK_CatchTrigger , false);
				keeper.animator.SetBool (AnHash.WK_StumpTrigger , false);
				keeper.animator.SetBool (AnHash.WK_ready , false);
			}
		}

		holdTime += Time.deltaTime;

		// Moves the ball toward the hand at 5 units per second. When one step would overshoot the
		// remaining gap, the ball is not moved.
		Vector3 diff = keeper.ballingHandPosition.position - BallInformationHolder.ballInfo.transform.position;
		Vector3 diffNormalised = diff.normalized;
		Vector3 newDif = diffNormalised * 5f * Time.deltaTime;
		if (newDif.magnitude > diff.magnitude)
			BallInformationHolder.ballInfo.transform.position = BallInformationHolder.ballInfo.transform.position;
		else
			BallInformationHolder.ballInfo.transform.position += newDif;

		BallInformationHolder.ballInfo.transform.gameObject.SetActive(false);

		// Without a wicket the ball stays hidden until holdTime passes 1.5 s, roughly 90 frames at
		// 60 fps, then the next ball begins. With a wicket it is shown again each frame and the
		// wait lasts 3 s.
		if (holdTime > 1.5f && !BallInformationHolder.ballInfo.ballchar.isWicket)
		{
			BallInformationHolder.ballInfo.transform.gameObject.SetActive(true);
			Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();
			holdTime = -1f;
			playerMissedBall = false;
		}

		if (BallInformationHolder.ballInfo.ballchar.isWicket)
		{
			BallInformationHolder.ballInfo.transform.gameObject.SetActive(true);
			if (holdTime > 3f)
			{
				BallInformationHolder.ballInfo.transform.gameObject.SetActive(true);
				Match.mmd.currentInnings.changeState_ballDelivered_BeginState ();
				holdTime = -1f;
				playerMissedBall = false;
			}
		}

	}
	public void changedState_bowlerWaiting_bowlerRunning()
	{
	    
    }


	/// <summary>
	/// On entering ballReturningBack_6, picks the random stumping action whose distances and
	/// timings catchingCode reads. It also resets the celebration state and timer, and sends the
	/// keeper to a spot computed from the keeper's demo position and where the ball was fielded.
	/// </summary>
	public void changeStateTo(string inningStates)
	{
		if (inningStates == "ballReturningBack_6")
		{
			WK_StumpingAction.generateRandomStumpingAction();
			catchingAndStumpingCompletedCanHaltForCelebration = false;
			celebrationTimer = 5f;
			// The demo position is flattened to y = 0 before use so that the target lies on the
			// ground.
			StdPositions.s.demoPositionForKeeper.position = new Vector3 (StdPositions.s.demoPositionForKeeper.position.x , 0f , StdPositions.s.demoPositionForKeeper.position.z);
			Vector3 start = BallInformationHolder.ballInfo.ballchar.fieldedAt;
			Vector3 end = StdPositions.s.demoPositionForKeeper.position;
			if (start.x > 0f)
			{
				keeper.goToPosition (WK_StumpingAction.cachedStumpingAction.getKeeperPositionForStumping(end , start) , BallInformationHolder.ballInfo.posOnGround);
			}
			else 
			{
				keeper.goToPosition (WK_StumpingAction.cachedStumpingAction.getKeeperPositionForStumping(end , start), BallInformationHolder.ballInfo.posOnGround);
			}
			Debug.DrawLine (BallInformationHolder.ballInfo.ballchar.fieldedAt , StdPositions.s.demoPositionForKeeper.position , Color.blue);
        }
	}

	

	private void changeKeeperPosition()
	{
		// Flattens the demo position to y = 0 and sends the keeper 1 unit further along +z from
		// it, with the world origin as the second argument.
		StdPositions.s.demoPositionForKeeper.position = new Vector3 (StdPositions.s.demoPositionForKeeper.position.x , 0f , StdPositions.s.demoPositionForKeeper.position.z);
		Vector3 pos = StdPositions.s.demoPositionForKeeper.position;
		keeper.goToPosition (pos + new Vector3 (0f , 0f , 1f), new Vector3 (0f , 0f , 0f));
    }

	/// <summary>
	/// Waits 0.1 s, then turns the keeper toward the umpire. The direction is measured once, after
	/// the wait. The factor rises by 2 per second, so the turn ends in about 0.5 s, and the final
	/// line snaps to the exact rotation.
	/// </summary>
	private IEnumerator rotateKeeper()
	{
		yield return new WaitForSeconds (0.1f);
		dir = Umpire.ump.transform.position - keeper.transform.position;

		toRotate = Quaternion.LookRotation (dir.normalized);

		float rotateKeeperCountDown = 0;
		while (rotateKeeperCountDown < 1f)
		{
			rotateKeeperCountDown += Time.deltaTime * 2f;
			// Each step slerps from the current rotation rather than the starting one, so the turn
			// covers more ground early than a linear blend.
			keeper.transform.rotation = Quaternion.Slerp (keeper.transform.rotation , toRotate , rotateKeeperCountDown);
			yield return null;
		}
		keeper.transform.rotation = toRotate;
	}



	/// <summary>
	/// The keeper's x is mirrored by the batsman's hand, -0.5598 for right-handed and 0.5598
	/// otherwise, while z is kept. The keeper then moves there rather than being placed.
	/// </summary>
	public void moveWicketKeeperToPosition()
	{
		Player wk = Match.mmd.currentInnings.bowlingTeam.wicketKeeper;
		wk.assignAnimatorRole ("wicketkeeper4");
        keperPosition.position = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? MyMath.setX(keperPosition.position, -0.5598f) : MyMath.setX(keperPosition.position, 0.5598f);

		wk.goToPosition (keperPosition.position , BowlerManager.bm.bowlingPosition.position);
	}

	public void moveWicketKeeperToPositionInstantly()
	{

		Player wk = Match.mmd.currentInnings.bowlingTeam.wicketKeeper;
        // Stopping iTween first keeps an in-progress tween from moving the keeper after the
        // instant placement.
        iTween.Stop(wk.gameObject);
		wk.assignAnimatorRole ("wicketkeeper4");
        keperPosition.position = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? MyMath.setX(keperPosition.position, -0.5598f) : MyMath.setX(keperPosition.position, 0.5598f);

        // Fast bowlers, flagged by either isFastBowler or isSFastBowler, place the keeper at z =
        // 19; all others use z = 15.
        if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isFastBowler || Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler)
        {
            keperPosition.position = MyMath.setZ(keperPosition.position, 19f);
        }
        else
        {
          keperPosition.position = MyMath.setZ(keperPosition.position, 15f);
        }

        wk.goToPositionInstantly (keperPosition.position , BowlerManager.bm.bowlingPosition.position);

    }


	/// <summary>
	/// Hides the strafe controls and batting panel, then predicts the ball's x at the batting
	/// wicket's z. Any wide found also clears isNoBall.
	/// </summary>
	public void checkForWide()
	{
		BatsmanMoveControlPannel.bmc.hideStrafeControls();
		InGameIAPElements.instance.showBattingPanel = false;
		Vector3 pos;
		pos = BallDeliverer.bd.ballPositionAtZ (StdPositions.s.battingWicket.position.z);
		// TEST mode compares the prediction against the test wide markers; other modes use the
		// standard markers plus the handedness check below.
		if (Match.mmd.gameMode.mode == Mode.TEST) 
		{
			if (pos.x < StdPositions.s.testWidePositionLeft.position.x) 
			{
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}
			if (pos.x > StdPositions.s.testWidePositionRight.position.x) 
			{
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}
		}
		else 
		{
			if (pos.x < StdPositions.s.widePositionLeft.position.x) 
			{
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}
			if (pos.x > StdPositions.s.widePositionRight.position.x) 
			{
				BallInformationHolder.ballInfo.ballchar.isWideBall = true;
				BallInformationHolder.ballInfo.ballchar.isNoBall = false;
			}

			if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
			{
				// For a right-handed batsman, a ball more than 0.2 units on the +x side of the
				// wicket is re-predicted at the batsman's z. For example, wicket at x = 0 and ball
				// at 0.3 triggers the check, and the ball is wide if it passes beyond the
				// batsman's x.
				if (pos.x > StdPositions.s.battingWicket.position.x + 0.2f) 
				{
					pos = BallDeliverer.bd.ballPositionAtZ (Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.z);

					if (pos.x > Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x) 
					{
						BallInformationHolder.ballInfo.ballchar.isWideBall = true;
						BallInformationHolder.ballInfo.ballchar.isNoBall = false;
					}
				}
			}
			else 
			{
				// Mirror of the right-handed case: for a left-handed batsman the test runs toward
				// -x.
				if (pos.x < StdPositions.s.battingWicket.position.x - 0.2f) 
				{
					pos = BallDeliverer.bd.ballPositionAtZ (Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.z);

					if (pos.x < Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x) 
					{
						BallInformationHolder.ballInfo.ballchar.isWideBall = true;
						BallInformationHolder.ballInfo.ballchar.isNoBall = false;
					}
				}
			}
		}
	}
}
