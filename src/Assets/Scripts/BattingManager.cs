/*
 * Places the batsman and runner for each delivery and moves them between the creases when a run is
 * asked for or cancelled. Update counts time while a fielder chases a hit ball and lets the runner
 * back up during the run-up. It also sends both players back once the ball is nearly returned.
 * takeRun and cancelRun estimate the ball's return time, then send both players to end positions
 * for a final run or to temporary positions that allow another. Their completion callbacks update
 * runScore and the running flags. State is shared through static singletons such as Match.mmd,
 * BallInformationHolder.ballInfo and FieldManager.fm.
 */
using System;

using MovementEffects;

using UnityEngine;
using UnityEngine.UI;

using VoxelBusters.RuntimeSerialization;

public class BattingManager : MonoBehaviour
{
	public Transform battingPosition;
	public Transform leftyBattingPosition;
	public Transform actual;

	public Transform runnerPosition;

	public Transform resetPositionForBatsman;

	/// <summary>
	/// Static instance set in Awake; other code reaches this manager through it.
	/// </summary>
	public static BattingManager bm;

	[Header("Running Variables")]
	public bool onlySingleRun;
	public bool onlyDoubleRun;
	/// <summary>
	/// Seconds since the ball was hit or began returning, counted only while a closest fielder
	/// exists; getBallRemainReturnTime subtracts it.
	/// </summary>
	float consumeTime;

	/// <summary>
	/// Coroutine handles are excluded from runtime serialization.
	/// </summary>
	[NonRuntimeSerializedField]
	CoroutineHandle _batDisWithCrease_instance;
	[NonRuntimeSerializedField]
	CoroutineHandle _handleType1_instance;
	[NonRuntimeSerializedField]
	CoroutineHandle _goToPosition_instance;
	/// <summary>
	/// Set after a run ends at a temporary position or after a cancel completes. While it is set,
	/// Update grounds both bats once the ball is under a second from returning.
	/// </summary>
	public bool isPlayerWaitingOutside;

	/// <summary>
	/// skipTime times the runner's back-up during the bowler's approach; actualRemainTime holds the
	/// estimate taken at the last takeRun or cancelRun.
	/// </summary>
	private float skipTime, actualRemainTime;

	/// <summary>
	/// Stops takeRun from starting a second run while one is under way; cleared by the completion
	/// callbacks and by cancelRun.
	/// </summary>
	public bool takingRun;
	Vector3 throwPoint;
	Vector3 ballPositionAtThrow;

	Transform targetTransform;

	private bool willBoundaryHit;

	/// <summary>
	/// Parts of the return-time estimate, filled in from the closest fielder by
	/// calculateReturningTimeOfBall.
	/// </summary>
	private float timeToReachInterceptionPoint,
		ballDistance,
		ballReturnTime;

	/// <summary>
	/// Counts accepted run requests; reset to 0 on each delivery and when the ball is about to come
	/// back.
	/// </summary>
	public int runBtnClickCount = 0;
	public bool isRunCanceled;

	/// <summary>
	/// Registers the singleton and clears both run-limit flags.
	/// </summary>
	public void Awake()
	{
		bm = this;

		onlySingleRun = false;
		onlyDoubleRun = false;
	}

	/// <summary>
	/// Walks the batsman and runner to their stance positions for the next delivery and moves every
	/// other roster player to the reset spot.
	/// </summary>
	public void moveBatsmanNRunnerToPosition()
	{
		Debug.Log("BattingManager : moveBatsmanNRunnerToPosition()");
		// battingPosition is reset before ActualBattingAdjustmant's Update runs, and both happen
		// before actual.position is read below.
		battingPosition.position = resetPositionForBatsman.position;
		ActualBattingAdjustmant.aba.Update();
		takingRun = false;

		foreach (Player p in Match.mmd.currentInnings.battingTeam.rosterPlayers)
		{
			if (p == Match.mmd.currentInnings.battingTeam.currentBatsman || p == Match.mmd.currentInnings.battingTeam.runner)
				continue;
			p.transform.position = StdPositions.s.resetPositionForPlayers.position;
		}

		var player = Match.mmd.currentInnings.battingTeam.currentBatsman;

		// A player more than 60 units from the origin is first pulled in to 50 units along the
		// same direction, for example from 80 units to 50, before walking.
		if (player.transform.position.magnitude > 60)
		{
			player.transform.position = player.transform.position.normalized * 50;
		}

		player.assignAnimatorRole(AnRole.Batsman0);
		player.goToPosition(actual.position, BowlerManager.bm.bowlingPosition.position);

		player = Match.mmd.currentInnings.battingTeam.runner;

		if (player.transform.position.magnitude > 60)
		{
			player.transform.position = player.transform.position.normalized * 50;
		}

		player.assignAnimatorRole(AnRole.Runner1);
		// bowlingSide 1 puts the runner on the left runner spot and any other value on the right;
		// the runner faces battingPosition.
		runnerPosition.position = (int)BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerPosLeft.position : StdPositions.s.runnerPosRight.position;
		player.goToPosition(runnerPosition.position, battingPosition.position);
	}

	/// <summary>
	/// Same placement as moveBatsmanNRunnerToPosition but without walking. Every roster player, the
	/// batsman and runner included, first goes to the reset spot; then the two are placed directly
	/// and their targetCrease is cleared.
	/// </summary>
	public void moveBatsmanToPositionInstantly()
	{
		Debug.Log("BattingManager : moveBatsmanToPositionInstantly()");

		battingPosition.position = resetPositionForBatsman.position;

		ActualBattingAdjustmant.aba.Update();
		takingRun = false;
		foreach (Player p in Match.mmd.currentInnings.battingTeam.rosterPlayers)
		{
			p.transform.position = StdPositions.s.resetPositionForPlayers.position;
		}
		var player = Match.mmd.currentInnings.battingTeam.currentBatsman;
		player.assignAnimatorRole(AnRole.Batsman0);
		player.goToPositionInstantly(actual.position, BowlerManager.bm.bowlingPosition.position);
		player.targetCrease = null;

		player = Match.mmd.currentInnings.battingTeam.runner;
		player.assignAnimatorRole(AnRole.Runner1);
		runnerPosition.position = (int)BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerPosLeft.position : StdPositions.s.runnerPosRight.position;
		player.goToPositionInstantly(runnerPosition.position, battingPosition.position);
		player.targetCrease = null;
	}

	/// <summary>
	/// Re-places only the runner, using the current bowlingSide to pick its side.
	/// </summary>
	public void moveRunnerToNewPositionInstantly()
	{
		var player = Match.mmd.currentInnings.battingTeam.runner;

		runnerPosition.position = (int)BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerPosLeft.position : StdPositions.s.runnerPosRight.position;
		player.goToPositionInstantly(runnerPosition.position, battingPosition.position);
	}

	/// <summary>
	/// Runs only during MatchRunning1 and not while a recording is playing back.
	/// </summary>
	public void Update()
	{
		if (GameManager.gm != null && GameManager.gm.currentState == GameStates.MatchRunning1 && !RecordManager.Instance.isPlaying)
		{

			// consumeTime grows at 0.95 of real time, so one real second adds 0.95. It drops to 0
			// when no fielder is chasing or the ball is in any other state.
			if (Match.mmd.currentInnings.inningStates == InningStates.ballHitTravelling || Match.mmd.currentInnings.inningStates == InningStates.ballReturningBack)
			{
				if (FieldManager.fm.closestP != null)
					consumeTime += Time.deltaTime * 0.95f;
				else
					consumeTime = 0;
			}
			else
				consumeTime = 0;

			if (Input.GetMouseButtonUp(0))
			{
				if (Input.mousePosition.x > Screen.width * 0.6f)
				{
					if (Input.mousePosition.y > Screen.height * 0.8f)
					{
					}
				}
			}

			if (Match.mmd.currentInnings.inningStates == InningStates.ballHitTravelling)
			{
				var thePathDirection = BallInformationHolder.ballInfo.ballPath.targetPosition - Match.mmd.currentInnings.battingTeam.runner.transform.position;
				var degrCross = MyMath.AngleAroundAxis(Match.mmd.currentInnings.battingTeam.runner.transform.forward, thePathDirection, Match.mmd.currentInnings.battingTeam.runner.transform.up);
			}

			// During the run-up and delivery the per-ball running flags are reset every frame, so
			// each new ball starts with a run allowed.
			if (Match.mmd.currentInnings.inningStates == InningStates.bowlerRuning || Match.mmd.currentInnings.inningStates == InningStates.ballDelivered)
			{
				var r = Match.mmd.currentInnings.battingTeam.runner;
				isNextRunPossible = true;
				isPlayerWaitingOutside = false;
				runBtnClickCount = 0;
				onlySingleRun = false;
				onlyDoubleRun = false;
				// Once the bowler is within 4 units of the umpire position the runner backs up.
				// For fast bowlers the alert trigger fires each frame, and after 0.55 s the runner
				// moves forward at 1.2 units per second. For others, after 0.75 s the trigger
				// fires and the runner moves at 0.85 units per second.
				if (Vector3.Distance(Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position, StdPositions.s.umpirePosition.position) < 4)
				{
					skipTime += Time.deltaTime;
					r.animator.SetBool(AnHash.isRunnerAlert, false);
					if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler || Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isFastBowler)
					{
						r.animator.SetTrigger(AnHash.runnerAlert);
						if (skipTime > 0.55f)
							r.transform.position += r.transform.forward * Time.deltaTime * 1.2f;
					}
					else
					{
						if (skipTime > 0.75f)
						{
							r.animator.SetTrigger(AnHash.runnerAlert);
							r.transform.position += r.transform.forward * Time.deltaTime * 0.85f;
						}
					}
				}
			}
			else
				skipTime = 0;

			if (Match.mmd.currentInnings.inningStates == InningStates.ballReturningBack || Match.mmd.currentInnings.inningStates == InningStates.ballHitTravelling)
			{
				// getBallRemainReturnTime is evaluated only while a player is waiting outside.
				// With the ball under one second away, no further run is allowed, both bats are
				// grounded and the run buttons are hidden.
				if (isPlayerWaitingOutside && getBallRemainReturnTime() < 1)
				{

					isNextRunPossible = false;
					isPlayerWaitingOutside = false;
					runBtnClickCount = 0;
					Match.mmd.currentInnings.battingTeam.runner.PutBatOnCrease();
					Match.mmd.currentInnings.battingTeam.currentBatsman.PutBatOnCrease();
					BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();
				}
			}
		}
	}

	/// <summary>
	/// Starts the next run only when none is in progress and one is allowed. The return estimate is
	/// recomputed first so that actualRemainTime reflects the current closest fielder, and
	/// isBoundary then sets willBoundaryHit. With under 5 s left and no boundary predicted, the run
	/// is the last: both players go to end positions and the batsman's move calls CompleteRun.
	/// Otherwise they go to temporary positions through goToPositionRB, with CompleteRunRB. Only
	/// the batsman's move carries a callback, so runScore rises by one per run.
	/// </summary>
	public void takeRun(float multiplier)
	{
		calculateReturningTimeOfBall(consumeTime);
		actualRemainTime = getBallRemainReturnTime();
		isRunCanceled = false;
		temp1 = false;
		willBoundaryHit = false;
		Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isRunnerAlert, true);
		Match.mmd.currentInnings.battingTeam.runner.animator.ResetTrigger(AnHash.runnerAlert);

		Debug.Log("TAKERUN    " + takingRun, this);
		isBoundary();
		if (!takingRun && isNextRunPossible)
		{
			runBtnClickCount++;
			isPlayerWaitingOutside = false;
			takingRun = true;
			// One 2x speed boost is used only when the multiplier is above 1.1 and stock remains;
			// the inventory is then saved and its UI text refreshed.
			if(multiplier > 1.1f && InventoryData.instance.twoX_Speed_Boost>0)
			{
				InventoryData.instance.twoX_Speed_Boost--;
				InventoryData.instance.setInventory();
				InGameIAPElements.instance.refreshIAPInventoryText();
			}

			BatsmanInputProcessor.bip.hideRunsButton();

			// The parity of completed runs tells which end each player is at. With an even count
			// the batsman heads for a runner-end target and the runner for a batsman-end target;
			// an odd count swaps them. bowlingSide 1 picks the Right variant for the batsman and
			// the Left one for the runner.
			if (BallInformationHolder.ballInfo.ballchar.runScore % 2 == 0)
			{
				Debug.Log("TAKE RUN ::::::");
				var player = Match.mmd.currentInnings.battingTeam.currentBatsman;
				player.animator.speed = 1f;
				// alert2run fires here only when two runs are already done; the odd branch below
				// fires it on every run.
				if (BallInformationHolder.ballInfo.ballchar.runScore == 2)
				{
					Debug.Log("ALERT");
					player.animator.SetTrigger(AnHash.alert2run);
				}
				// For example, a 0.4 s fielder hold plus 1.5 s to reach the ball plus a 2 s throw,
				// minus 0.5 s consumed, gives 3.4 s. That is under 5, so this run is final; 6 s
				// would leave another run open.
				if (actualRemainTime < 5 && !willBoundaryHit)
				{
					onlySingleRun = true;
					isNextRunPossible = false;
					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerEndPosRight.position : StdPositions.s.runnerEndPosLeft.position, StdPositions.s.battingCrease.position, 0.6f * multiplier, CompleteRun);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerEndPosRight : StdPositions.s.runnerEndPosLeft;
				}
				else
				{
					isNextRunPossible = true;
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosRight.position : StdPositions.s.runnerTempPosLeft.position, StdPositions.s.battingCrease.position, 0.6f * multiplier, CompleteRunRB, 1);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosRight : StdPositions.s.runnerTempPosLeft;
				}

				player = Match.mmd.currentInnings.battingTeam.runner;
				player.animator.speed = 1f;
				if (BallInformationHolder.ballInfo.ballchar.runScore == 2)
				{
					Debug.Log("ALERT");
					player.animator.SetTrigger(AnHash.alert2run);
				}
				if (actualRemainTime < 5 && !willBoundaryHit)
				{
					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosLeft.position : StdPositions.s.batsmanEndPosRight.position, StdPositions.s.runnerCreasePosRight.position, 0.6f * multiplier);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosLeft : StdPositions.s.batsmanEndPosRight;
				}
				else
				{
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosLeft.position : StdPositions.s.batsmanTempPosRight.position, StdPositions.s.runnerCreasePosRight.position, 0.6f * multiplier);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosLeft : StdPositions.s.batsmanTempPosRight;
				}
			}
			else
			{
				Debug.Log("TAKE Double RUN ELSE  " + actualRemainTime);

				var player = Match.mmd.currentInnings.battingTeam.currentBatsman;
				player.animator.speed = 1f;
				player.animator.SetTrigger(AnHash.alert2run);

				if (actualRemainTime < 5 && !willBoundaryHit)
				{
					isNextRunPossible = false;
					player.animationNumber = 0;
					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosRight.position : StdPositions.s.batsmanEndPosLeft.position, StdPositions.s.runnerCreasePosRight.position, 0.6f * multiplier, CompleteRun);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosRight : StdPositions.s.batsmanEndPosLeft;
				}
				else
				{
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosRight.position : StdPositions.s.batsmanTempPosLeft.position, StdPositions.s.runnerCreasePosRight.position, 0.6f * multiplier, CompleteRunRB, 1);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosRight : StdPositions.s.batsmanTempPosLeft;
				}

				player = Match.mmd.currentInnings.battingTeam.runner;
				player.animator.speed = 1f;
				player.animator.SetTrigger(AnHash.alert2run);
				Debug.Log("TAKE Double RUN ELSE:::  " + actualRemainTime);
				if (actualRemainTime < 5 && !willBoundaryHit)
				{
					player.animationNumber = 0;
					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerCreasePosLeft.position : StdPositions.s.runnerCreasePosRight.position, StdPositions.s.battingCrease.position, 0.6f * multiplier);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerCreasePosLeft : StdPositions.s.runnerCreasePosRight;
				}
				else
				{
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosLeft.position : StdPositions.s.runnerTempPosRight.position, StdPositions.s.battingCrease.position, 0.6f * multiplier);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosLeft : StdPositions.s.runnerTempPosRight;
				}
			}
		}
	}

	/// <summary>
	/// Turns both players back while a run is under way. runScore is untouched, so the cancelled
	/// run is not counted. The estimate reuses the fielder timings and willBoundaryHit stored by
	/// the last takeRun. With under 5 s left, both head for end positions and no further run is
	/// allowed. Otherwise they head for temporary positions, isNextRunPossible stays true, and a
	/// completion callback marks the player as waiting outside.
	/// </summary>
	public void cancelRun()
	{
		if (takingRun)
		{
			isRunCanceled = true;
			takingRun = false;
			actualRemainTime = getBallRemainReturnTime();
			if (BallInformationHolder.ballInfo.ballchar.runScore % 2 == 0)
			{
				var player = Match.mmd.currentInnings.battingTeam.currentBatsman;
				// Any move in progress is stopped before the new target is set.
				player.cancelGoToPosition();
				player.animator.speed = 1f;
				if (actualRemainTime < 5 && !willBoundaryHit)
				{
					Debug.Log("for single run " + player.playerRole);
					isNextRunPossible = false;
					onlySingleRun = true;
					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosRight.position : StdPositions.s.batsmanEndPosLeft.position, StdPositions.s.runnerCreasePosRight.position, 0.6f, CompleteCancelRun);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosRight : StdPositions.s.batsmanEndPosLeft;
				}
				else
				{
					Debug.Log("2nd run cancel batsman");
					isNextRunPossible = true;
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosRight.position : StdPositions.s.batsmanTempPosLeft.position, StdPositions.s.runnerCreasePosRight.position, 0.6f);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosRight : StdPositions.s.batsmanTempPosLeft;
				}


				player = Match.mmd.currentInnings.battingTeam.runner;
				player.cancelGoToPosition();
				player.animator.speed = 1f;
				if (actualRemainTime < 5 && !willBoundaryHit)
				{
					Debug.Log("for single run " + player.playerRole);
					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerEndPosLeft.position : StdPositions.s.runnerEndPosRight.position, StdPositions.s.battingCrease.position, 0.6f, CompleteCancelRun);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerEndPosLeft : StdPositions.s.runnerEndPosRight;
				}
				else
				{
					Debug.Log("2nd run cancel runner");
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosLeft.position : StdPositions.s.runnerTempPosRight.position, StdPositions.s.battingCrease.position, 0.6f, CompleteCancelRun, 1);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosLeft : StdPositions.s.runnerTempPosRight;
				}
			}
			else
			{
				var player = Match.mmd.currentInnings.battingTeam.currentBatsman;
				player.cancelGoToPosition();
				player.animator.speed = 1f;
				if (actualRemainTime < 5 && !willBoundaryHit)
				{
					isNextRunPossible = false;
					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerEndPosRight.position : StdPositions.s.runnerEndPosLeft.position, StdPositions.s.battingCrease.position, 0.6f, CompleteCancelRun);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerEndPosRight : StdPositions.s.runnerEndPosLeft;
				}
				else
				{
					// On an odd count with time to spare, the cancel button is hidden at once.
					BatsmanInputProcessor.bip.hideCancelRunButton();
					isNextRunPossible = true;
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosRight.position : StdPositions.s.runnerTempPosLeft.position, StdPositions.s.battingCrease.position, 0.6f, CompleteCancelRun, 1);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.runnerTempPosRight : StdPositions.s.runnerTempPosLeft;
				}



				player = Match.mmd.currentInnings.battingTeam.runner;
				player.cancelGoToPosition();
				player.animator.speed = 1f;
				if (actualRemainTime < 5 && !willBoundaryHit)
				{

					player.goToPosition(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosLeft.position : StdPositions.s.batsmanEndPosRight.position, StdPositions.s.runnerCreasePosRight.position, 0.6f, CompleteCancelRun);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanEndPosLeft : StdPositions.s.batsmanEndPosRight;
				}
				else
				{
					player.goToPositionRB(BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosLeft.position : StdPositions.s.batsmanTempPosRight.position, StdPositions.s.runnerCreasePosRight.position, 0.6f, CompleteCancelRun, 1);
					player.targetCrease = BowlerManager.bm.bowlingSide == 1 ? StdPositions.s.batsmanTempPosLeft : StdPositions.s.batsmanTempPosRight;
				}
			}
		}
	}

	/// <summary>
	/// Predicts a boundary when the closest fielder has none of the pick, dive, slide or
	/// running-pick states and no catch is possible. It then hides the run buttons and limits the
	/// input processor to single runs. A ball already returning never counts as a boundary.
	/// </summary>
	private bool isBoundary()
	{
		if (Match.mmd.currentInnings.inningStates == InningStates.ballReturningBack)
			return willBoundaryHit = false;
		if (!FieldManager.fm.closestP.isReachEarlyNormalPick &&
			!FieldManager.fm.closestP.isDivingToGetBall &&
			!FieldManager.fm.closestP.isSlidingToGetBall &&
			!FieldManager.fm.closestP.isRunningPick &&
			!FieldManager.fm.canBeCatched)
		{
			willBoundaryHit = true;
			BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();
			BatsmanInputProcessor.bip.onlySIngleRun = true;
		}
		else
			willBoundaryHit = false;

		return willBoundaryHit;
	}

	public PointerToFunction function;
	public Vector3 targetFinishLookAt;

	/// <summary>
	/// Completion callback for a final run. Unity's null check skips the work if this component has
	/// been destroyed. A run taken on a wicket ball is not added to runScore. The returned 0 only
	/// satisfies PointerToFunction.
	/// </summary>
	public float CompleteRun()
	{
		if (this == null)
			return 0;
		if (!BallInformationHolder.ballInfo.ballchar.isWicket)
			BallInformationHolder.ballInfo.ballchar.runScore++;

		takingRun = false;
		return 0;
	}

	bool temp1;
	/// <summary>
	/// Completion callback for a run ending at a temporary position. It counts the run as
	/// CompleteRun does, hides the cancel button and marks the player as waiting outside, which
	/// lets Update send both players back later.
	/// </summary>
	public float CompleteRunRB()
	{
		if (this == null)
			return 0;
		if (!BallInformationHolder.ballInfo.ballchar.isWicket)
			BallInformationHolder.ballInfo.ballchar.runScore++;
		BatsmanInputProcessor.bip.hideCancelRunButton();
		takingRun = false;
		isPlayerWaitingOutside = true;

		return 0;
	}

	/// <summary>
	/// Completion callback for a cancelled run; the cancel button stays visible only when
	/// onlySingleRun is set.
	/// </summary>
	public float CompleteCancelRun()
	{
		if (this == null)
			return 0;
		if (!onlySingleRun)
			BatsmanInputProcessor.bip.hideCancelRunButton();
		takingRun = false;
		isPlayerWaitingOutside = true;
		return 0;
	}

	/// <summary>
	/// Right-handed players use battingPosition and all others use leftyBattingPosition.
	/// </summary>
	private Vector3 getBattingPosition(Player p)
	{
		return p.info.isRightHanded ?
			battingPosition.position :
			leftyBattingPosition.position;
	}

	/// <summary>
	/// Throw distance runs from the closest fielder's interception point to the keeper's demo
	/// position and is turned into seconds through timeReqVsDistanceOfThrow. With no closest
	/// fielder, the previous values stay.
	/// </summary>
	private void calculateReturningTimeOfBall(float elapsedTime)
	{
		if (FieldManager.fm.closestP != null)
		{
			this.timeToReachInterceptionPoint = FieldManager.fm.closestP.interceptionPointInfo.ballReachingTime;
			throwPoint = StdPositions.s.demoPositionForKeeper.position;
			ballPositionAtThrow = FieldManager.fm.closestP.interceptionPointInfo.position;
			ballDistance = Vector3.Distance(ballPositionAtThrow, throwPoint);
			ballReturnTime = BallInformationHolder.ballInfo.timeReqVsDistanceOfThrow.Evaluate
				(ballDistance);
		}
	}

	private void completeRun()
	{
		if (!BallInformationHolder.ballInfo.ballchar.isWicket)
			BallInformationHolder.ballInfo.ballchar.runScore++;
		takingRun = false;
	}
	/// <summary>
	/// Fielder hold time plus time to reach the ball plus throw time, minus consumeTime, floored at
	/// 0.
	/// </summary>
	public float getBallRemainReturnTime()
	{
		float remainTime = getFielderAnimHoldTime() + timeToReachInterceptionPoint + ballReturnTime - consumeTime;
		if (remainTime > 0)
			return remainTime;
		return 0;
	}

	private float waitForFielderAnimation = 0;
	public bool isNextRunPossible;

	/// <summary>
	/// Hold time per fielder state, checked in this order: dive 0.6 s, early pick 0.4 s, running
	/// pick 0.3 s, slide 0.4 s. With none of them set, the value from the previous call is
	/// returned, which is 0 at first.
	/// </summary>
	private float getFielderAnimHoldTime()
	{
		if (FieldManager.fm.closestP.isDivingToGetBall)
		{
			waitForFielderAnimation = 0.6f;
		}
		else if (FieldManager.fm.closestP.isReachEarlyNormalPick)
		{
			waitForFielderAnimation = 0.4f;
		}
		else if (FieldManager.fm.closestP.isRunningPick)
		{
			waitForFielderAnimation = 0.3f;
		}
		else if (FieldManager.fm.closestP.isSlidingToGetBall)
		{
			waitForFielderAnimation = 0.4f;
		}
		return waitForFielderAnimation;
	}

	/// <summary>
	/// Stops the coroutine held in _batDisWithCrease_instance through Timing.
	/// </summary>
	private void stopBattingManagerCoroutine()
	{
		Timing.KillCoroutines(_batDisWithCrease_instance);
	}

	private void goToPosition(Player p, Vector3 position, Vector3 targetFinishLookAt, float speedMultiplier)
	{
		Debug.Log("_______________________");
	}

	/// <summary>
	/// Signature shared by the completion callbacks passed to the players' move calls.
	/// </summary>
	public delegate float PointerToFunction();
}
