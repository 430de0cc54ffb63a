/*
 * Drives the batsman for each delivery. BatsmanStrokeSelectionUpdate reads the innings state and
 * hands off to AI batting or to one of two user control schemes. Each produces a swipe gesture
 * that ShotSelector turns into a shot. Sideways strafing runs as a coroutine, started by
 * BatsmanMoveControlPannel, that plays a curve or records one. Once the ball is hit or returning,
 * the same update shows the run controls, and for an AI batsman it decides when to press run using
 * fielder interception and throw-time estimates. The isStaffing, delay, accum and pressedRunButton
 * fields carry this state from frame to frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MovementEffects;

public class BatsmanInputProcessor : MonoBehaviour
{
    ShotSelector ss;
    public static BatsmanInputProcessor bip;
    /// <summary>
    /// When true, the run panel is not shown while the ball is in play. It is cleared whenever the
    /// innings leaves the hit or returning states.
    /// </summary>
    public bool onlySIngleRun = false;

    public Animator batsmanAnimator;
	public bool  isSpecialShotAvailable = false;
	public ShotBase specialShot;
	public bool userSpecialShotSelected = false;
	public bool isStaffing = false;
	Vector3 endPositionStaffing;

	public float lerpmultiplier=3.5f;
	public float slidingTime = 1;
	public float waitfor = 0;
    public float moveDistance = 0.15f;//obsoleteStaffing


    // Strafe varibales

    public bool canRunButtonFunction = true;

    public AnimationCurve batsmanStrafeMovement;
    public AnimationCurve recordCurve;
    public bool recordOrPlay = false;
    public Transform L_toe;
    public Transform R_toe;

    public Transform DeltaFrom;
    bool pressedRunButton = false;
    float accum = 0;
    float timeToReachInterceptionPoint = 0.0f;
    Vector3 throwPoint = default(Vector3);
    Vector3 ballPositionAtThrow = default(Vector3);
    float ballDistance = 0.0f;
    float ballReturnTime = 0.0f;
    float delay = 0.0f;
    bool canAIRun = false;
    bool takeRun = true;
    int randomConditionForRunOut = 0;
    public float reqSummationToActivateStrafe = 50f;

    // runButtonVariable
    public GameObject runButton;
    public Image cancelRunButton;


    public GameObject runningCamera;

    /// <summary>
    /// Stores the static instance that BatsmanMoveControlPannel and other scripts reach through
    /// bip, and starts each scene with the run controls hidden.
    /// </summary>
    void Awake ()
	{
		bip = this;
		hideRunAndCancelRunButtons ();
		if(SwitchingCoroutine.instance.IsPreCompiling) Precompilation();
	}
	/// <summary>
	/// Does work only in the "MatchRunning1" game state. During the run-up and delivery states it
	/// refreshes the animator from the current batsman, then routes input to AI batting, normal
	/// controls or the drag-based scheme. During the hit and returning states it speeds the
	/// animator to 1.3 and enables running. In any other state it clears onlySIngleRun and hides
	/// the run controls.
	/// </summary>
	public void BatsmanStrokeSelectionUpdate()
    {
        if(GameManager.gm.currentState == "MatchRunning1"){
		    if(
			    (Match.mmd.currentInnings.inningStates == "bowlerRuning_2" || Match.mmd.currentInnings.inningStates == "balldelivered_3")
            )
		    {
			    batsmanAnimator = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
                if (Match.mmd.currentInnings.isAIBatting)
                {
                    AIBatting();

                }
                else
                {
                    if (Prefences.p.hasNormalBattingControls())
                        UserBatting();
                    else
                        UserBatting2();

                }
			    BatsmanMoveControlPannel.bmc.gameObject.SetActive(true);
			    batsmanAnimator.SetBool(AnHash.IsBatsmanBool, true);
			    batsmanAnimator.SetBool(AnHash.IsRightHandedBatsman,Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded);
		    }
            if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5" || Match.mmd.currentInnings.inningStates == "ballReturningBack_6") {
                batsmanAnimator.speed = 1.3f;
                if (!onlySIngleRun)
                {
                    showRunAndCancelRunButtons();

                }
                if (Match.mmd.currentInnings.isAIBatting)
                {
                    runningAIUpdate();
                }

            }
            else
            {
                onlySIngleRun = false;
                hideRunAndCancelRunButtons();
            }
        }
	}
    /// <summary>
    /// Walks every method declared on this class, public or private, and asks the runtime for its
    /// function pointer. This makes them compile ahead of first use, so the first call during play
    /// is not slowed by compilation.
    /// </summary>
    void Precompilation()
    {
        System.Type monotype = typeof(BatsmanInputProcessor);
        BindingFlags flags = BindingFlags.Public |
            BindingFlags.NonPublic |
            BindingFlags.Instance |
            BindingFlags.DeclaredOnly;
        MethodInfo[] methodInfoArray = monotype.GetMethods(flags);
        for (int i = 0; i < methodInfoArray.Length; ++i)
        {
            MethodInfo methodInfo = methodInfoArray[i];
            methodInfo.MethodHandle.GetFunctionPointer();
        }
    }
    /// <summary>
    /// Feeds every touch to processDrag, but only while the pause panel is closed.
    /// </summary>
    void updatePowerMeterAndStrafeDrag ()
	{
		if (!PauseMenu.pm.pausePanel.activeSelf && Input.touchCount > 0) {
			foreach (Touch t in Input.touches) {
				processDrag (t);
			}
		}
	}
	#region Helper and Powermeter func
	/// <summary>
	/// Scales raw drag by 0.01 before adding it to the meter, so a delta of 50 adds 0.5.
	/// </summary>
	public void setPowerMeter(float delta)
	{
		PowerMeter.pm.addFill(delta*.01f);
	}
    /// <summary>
    /// Running total of horizontal drag. Opposite directions cancel each other, and the total
    /// resets to zero each time a strafe fires.
    /// </summary>
    float strafeSummation;
    public bool strafeUsedInThisBall;
    /// <summary>
    /// Fires a strafe once the absolute total passes reqSummationToActivateStrafe. With the default
    /// of 50, drags of 20, 20 and 15 reach 55, which triggers RightBtn and resets the total. The
    /// same drags with negative values trigger LeftBtn.
    /// </summary>
    public void setStrafe(float delta)
	{
        strafeSummation += delta;
        if (Mathf.Abs(strafeSummation) > reqSummationToActivateStrafe)
        {

            strafeUsedInThisBall = true;
            
            if (strafeSummation > 0)
            {
                strafeSummation = 0f;
                BatsmanMoveControlPannel.bmc.RightBtn();
            }
            else
            {
                strafeSummation = 0f;
                BatsmanMoveControlPannel.bmc.LeftBtn();
            }
        }
	}
    #endregion


	/// <summary>
	/// Runs in one of two modes. With recordOrPlay set, it records three seconds of foot movement
	/// into recordCurve. Otherwise it moves the batsman sideways along batsmanStrafeMovement.
	/// isStaffing is true only in play mode, and BatsmanMoveControlPannel checks it so a second
	/// strafe cannot start while one is running.
	/// </summary>
	public IEnumerator<float> staffing()
	{
        if (recordOrPlay)
        {
            L_toe = Match.mmd.currentInnings.battingTeam.currentBatsman.L_toe;
            R_toe = Match.mmd.currentInnings.battingTeam.currentBatsman.R_toe;


            DeltaFrom = Match.mmd.currentInnings.battingTeam.currentBatsman.transform;

            Vector3 lToePre = L_toe.position;
            Vector3 rToePre = R_toe.position;

            Vector3 rootStart = DeltaFrom.position;
            float lToeDelta = 0.0f;
            float rToeDelta = 0.0f;

            // The foot with the lower y is the planted one, and offsets are measured from where it
            // stands.
            Transform preDownFoot;

            if (L_toe.position.y < R_toe.position.y)
                preDownFoot = L_toe;
            else
                preDownFoot = R_toe;

            Vector3 DeltaFromPosition;

            if (L_toe.position.y < R_toe.position.y)
            {
                preDownFoot = L_toe;
                DeltaFromPosition = L_toe.position;
            }
            else
            {
                preDownFoot = R_toe;
                DeltaFromPosition = R_toe.position;
            }



            batsmanAnimator.SetTrigger(AnHash.BT_IsStaffingTrigger);

            float recordFor = 3f;
            float t = 0;
            float LastValue = 0;
            float PickedFrom = 0;

            while (t < recordFor)
            {
                var downToe = (L_toe.position.y < R_toe.position.y) ? L_toe : R_toe; ;

                // When the planted foot changes, the reference point moves to the new foot.
                // PickedFrom carries over the last recorded value so the curve keeps going instead
                // of dropping back to zero.
                if (preDownFoot != downToe)
                {
                    DeltaFromPosition = downToe.position;
                    preDownFoot = downToe;
                    PickedFrom = LastValue;
                }

                lToeDelta = (L_toe.position - DeltaFromPosition).x + PickedFrom;
                rToeDelta = (R_toe.position - DeltaFromPosition).x + PickedFrom;

                if (L_toe.position.y < R_toe.position.y)
                {
                    LastValue = Mathf.Abs(lToeDelta);
                    // Records the planted toe's absolute x distance from the reference point, so
                    // the curve follows how far the feet have travelled over time.
                    recordCurve.AddKey(t, LastValue);
                }
                else
                {
                    LastValue = Mathf.Abs(rToeDelta);
                    recordCurve.AddKey(t, LastValue);
                }

                t += Time.deltaTime;

                yield return Timing.WaitForOneFrame;
            }
        }
        else
        {
            isStaffing = true;


            batsmanAnimator.SetTrigger(AnHash.BT_IsStaffingTrigger);
            float lerpTime = 0.0f;
            Vector3 startPos = Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position;

            // Starts the curve at waitfor rather than zero and runs to t = 1. A larger waitfor
            // skips the start of the movement curve.
            float t = waitfor;
            while (t < 1)
            {
                t += Time.deltaTime;

                // This value is read but nothing in this method uses it.
                float bAnimateCurrentTime = batsmanAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;

                // Moves the batsman along -x by moveToInt times the curve value. moveToInt is 1
                // for LeftBtn, so a curve value of 0.3 moves x down by 0.3. RightBtn uses -1,
                // which moves x up by 0.3.
                Vector3 movedTo = startPos - Vector3.right * BatsmanMoveControlPannel.bmc.moveToInt * batsmanStrafeMovement.Evaluate(t);
                Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position = movedTo;
                // Flips x for left-handed batsmen before copying the position to battingPosition,
                // so the batting position is stored relative to the batsman's handedness.
                movedTo.x = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? movedTo.x : -movedTo.x;
                BattingManager.bm.battingPosition.position = movedTo;

                yield return Timing.WaitForOneFrame;
            }
            {
                Vector3 movedTo = startPos - Vector3.right * BatsmanMoveControlPannel.bmc.moveToInt * batsmanStrafeMovement.Evaluate(1.5f);
                Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position = movedTo;
                movedTo.x = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? movedTo.x : -movedTo.x;
                BattingManager.bm.battingPosition.position = movedTo;
            }
            yield return Timing.WaitForOneFrame;

            // Cleared one frame after the final placement, and only from here, which allows the
            // next strafe to start.
            isStaffing = false;
        }
	}




	/// <summary>
	/// Outcome of the last miss roll in AIBatting. A value of 13 forces a missed shot.
	/// </summary>
	int randomForMissShot = 0;
	public bool forceWontHitFinally = false;
	/// <summary>
	/// Called each frame while the ball is hit or returning and the AI is batting.
	/// randomConditionForRunOut picks one of two policies.
	/// </summary>
	void runningAIUpdate()
	{


        // The estimate below adds the fielder's time to reach the ball, the throw time to the
        // keeper's spot and a 0.5 s margin, then subtracts the time the ball has already flown.
        // With 1.8 + 2.0 + 0.5 − 1.0 = 3.3, the result exceeds 3.1, so the AI runs unless a catch
        // is possible.
        if (randomConditionForRunOut != 3)
        {
            if (isRunningAIOn)
            {
                if (FieldManager.fm.closestP != null)
                {
                    timeToReachInterceptionPoint = FieldManager.fm.closestP.interceptionPointInfo.ballReachingTime;
                    throwPoint = StdPositions.s.demoPositionForKeeper.position;
                    ballPositionAtThrow = FieldManager.fm.closestP.interceptionPointInfo.position;
                    ballDistance = Vector3.Distance(ballPositionAtThrow, throwPoint);
                    ballReturnTime = BallInformationHolder.ballInfo.timeReqVsDistanceOfThrow.Evaluate(ballDistance);
                    delay += Time.deltaTime;
                    if (ballReturnTime + timeToReachInterceptionPoint + 0.5f - BallInformationHolder.ballInfo.timeInFlightSinceHit > 3.1f && !FieldManager.fm.canBeCatched)
                    {
                        // Holds off pressing until delay has passed 0.5 s. After a press, once 3 s
                        // have gone by, pressedRunButton is cleared so a further run can be taken
                        // on a later frame.
                        if (!pressedRunButton && delay > 0.5f)
                        {
                            runBtn();
                            pressedRunButton = true;
                            accum = 0;
                        }

                        accum += Time.deltaTime;
                        if (accum > 3f && pressedRunButton)
                        {
                            pressedRunButton = false;
                            accum = 4f;
                        }
                    }
                }
                // delay cycles from 0 to 3.5 s. Each reset brings back the 0.5 s wait before the
                // next press.
                if (delay > 3.5f)
                {
                    delay = 0f;
                }
            }
        }
        else
        {
            // Policy used only when randomConditionForRunOut is 3. The AI runs once the ball is
            // more than 30 units from the origin. If no run is under way and the ball passes 35,
            // it presses again once accum falls between 0.2 and 2 s. Setting accum to 4 stops that
            // second press from repeating.
            if (isRunningAIOn)
            {
                if (BallInformationHolder.ballInfo.transform.position.magnitude > 30 && !FieldManager.fm.canBeCatched)
                { 
                    if (!pressedRunButton )
                    {
                        runBtn();
                        pressedRunButton = true;
                        accum = 0;
                    }
                    if (pressedRunButton && !BattingManager.bm.takingRun){
                        if (BallInformationHolder.ballInfo.transform.position.magnitude > 35)
                        {
                            accum += Time.deltaTime;
                            if (accum > 0.2f & accum < 2)
                            {
                                accum = 4f;
                                runBtn();
                            }
                        } 
                    }               
                }
            }
        }
	}

    /// <summary>
    /// Called as the bowler starts the run-up. It re-enables the run buttons and sets the batsman's
    /// tap animation: 0 against fast bowlers and 1 otherwise, then fires the trigger. The power
    /// meter is shown only when the AI bowls and the alternative controls are on.
    /// </summary>
    public void changeStateToBowlerRunning() {
        canRunButtonFunction = true;
        if (Match.mmd.currentInnings.isAIBowling && !Prefences.p.hasNormalBattingControls())
        {
            PowerMeter.pm.highLight(false);
            PowerMeter.pm.show();
        }
        if (BowlerManager.bm.currentBowler.info.ability.isSFastBowler)
            Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.BT_TapNumber,0);
        else
            Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.BT_TapNumber,1);
        Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetTrigger(AnHash.BT_TapTrigger);
    }

    /// <summary>
    /// Puts the batsman in the ready pose once the ball is released, and removes the strafe buttons
    /// because strafing is only offered before delivery.
    /// </summary>
    public void changeStateToBallDelivered() {
        Animator myAnmator = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        myAnmator.SetTrigger(AnHash.Ready);
        myAnmator.SetBool(AnHash.BT_StateChangeToDelivered, true);
        BatsmanMoveControlPannel.bmc.hideStrafeControls();
        if (!Prefences.p.hasNormalBattingControls())
            PowerMeter.pm.highLight(true);

	}

	/// <summary>
	/// Asks BattingManager for a run with factor 1, where runBtn2x uses 1.7. It also turns on the
	/// running camera and makes the cancel button visible and clickable, but only for a human
	/// batsman. During the first-time tutorial it sets timeScale to 0.9 and closes the take-run
	/// prompt.
	/// </summary>
	public void runBtn()
	{
        if (canRunButtonFunction)
        {
            BattingManager.bm.takeRun(1);
            runningCamera.SetActive(true);
            if (!Match.mmd.currentInnings.isAIBatting)
            {
                GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 255, true);
            }
            if (TutorialManager.IsFTUEActive)
            {
                Time.timeScale = 0.9f;
                TutorialManager.instance.takeRunPanel.SetActive(false);
            }
        }
	}
    /// <summary>
    /// Works like runBtn but needs at least one speed boost in inventory and passes 1.7 instead of
    /// 1.
    /// </summary>
    public void runBtn2x()
    {
        if (canRunButtonFunction && InventoryData.instance.twoX_Speed_Boost>0)
        {
            BattingManager.bm.takeRun(1.7f);
            runningCamera.SetActive(true);
            if (!Match.mmd.currentInnings.isAIBatting)
            {
                GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 255, true);
            }
            if (TutorialManager.IsFTUEActive)
            {
                Time.timeScale = 0.9f;
                TutorialManager.instance.takeRunPanel.SetActive(false);
            }
        }
    }
    public void cancelRunBtn()
    {
        if (canRunButtonFunction) {
            BattingManager.bm.cancelRun();
        }
	}
	/// <summary>
	/// Allows runningAIUpdate to press run. It is set for both AI and human batsmen but is only
	/// read on the AI path.
	/// </summary>
	public bool isRunningAIOn = false;
    /// <summary>
    /// Opens the run panel only for a human batsman whose ball did not strike the body, and not
    /// during the tutorial. isRunningAIOn is set in every case.
    /// </summary>
    public void showRunAndCancelRunButtons()
    {
        if (!Match.mmd.currentInnings.isAIBatting && !BallInformationHolder.ballInfo.isBallHitOnBatsmanBody && !Prefences.p.IsFTUE)
        {
            InGameIAPElements.instance.showRunPanel = true;
            InGameIAPElements.instance.hideAllSelectedSpecialShot();
        }
        isRunningAIOn = true;
	}

	/// <summary>
	/// Also clears pressedRunButton, so the AI running logic starts fresh on the next ball.
	/// </summary>
	public void hideRunAndCancelRunButtons()
	{
        InGameIAPElements.instance.showRunPanel = false;
        GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 0, false);
        runningCamera.SetActive(false);

        isRunningAIOn = false;    
        pressedRunButton = false;
	}
    /// <summary>
    /// Resets the same flags and controls as hideRunAndCancelRunButtons but leaves the running
    /// camera as it is.
    /// </summary>
    public void hideRunAndCancelRunButtonsRB()
    {
        InGameIAPElements.instance.showRunPanel = false;
        GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 0, false);     
        isRunningAIOn = false;
        pressedRunButton = false;
    }
    #region RunningButtonNew
    public CanvasGroup runBtn2XNew;
    public CanvasGroup runBtnNew;
    /// <summary>
    /// Shows both run buttons and hides the cancel button. hideRunsButton does the reverse, and
    /// showAllRunBtn shows all three.
    /// </summary>
    public void hideCancelRunButton()
    {
        runBtn2XNew.alpha = 1;
        runBtn2XNew.blocksRaycasts = true;

        runBtnNew.alpha = 1;
        runBtnNew.blocksRaycasts = true;

        cancelRunButton.gameObject.SetActive(false);
    }
    public void hideRunsButton()
    {
        runBtn2XNew.alpha = 0;
        runBtn2XNew.blocksRaycasts = false;

        runBtnNew.alpha = 0;
        runBtnNew.blocksRaycasts = false;

        cancelRunButton.gameObject.SetActive(true);
    }
    public void showAllRunBtn()
    {
        runBtn2XNew.alpha = 1;
        runBtn2XNew.blocksRaycasts = true;

        runBtnNew.alpha = 1;
        runBtnNew.blocksRaycasts = true;

        cancelRunButton.gameObject.SetActive(true);
    }
    #endregion



    public float test;
    public float test2;

    /// <summary>
    /// Generates at most one synthetic swipe per ball. It fires once the ball is within 11 units of
    /// the batsman along z, and the ball stored in lastBallForWhichSwipeWasGenerated blocks a
    /// repeat. The swipe direction's x aims toward the ball's final x relative to the batsman, and
    /// y sets the shot's loft.
    /// </summary>
    void AIBatting()
    {
        if (BallInformationHolder.ballInfo.myTransform.position.z > (Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.z - 11) && lastBallForWhichSwipeWasGenerated != BallInformationHolder.ballInfo.ballchar)
        {
            lastBallForWhichSwipeWasGenerated = BallInformationHolder.ballInfo.ballchar;
            BallChar ballCharForr = BallInformationHolder.ballInfo.ballchar;
            Vector3 ballPositionSwiped = BallInformationHolder.ballInfo.myTransform.position;
            float bTimeinSwiped = BallDeliverer.bd.timeInFlightSinceBowled;
            // The AI always records a fixed swipe point of (0, 0, 3). User batting records the
            // ball's real position instead.
            BallInformationHolder.ballInfo.ballPositionWhenSwiped = new Vector3(0, 0, 3);
            SwipeGesture swipeeee = new SwipeGesture();

            Vector3 vectorDirection = new Vector3();
            forceWontHitFinally = false;
            randomForMissShot = 0;
            {
                // A roll from 0 to 29, so 13 comes up 1 time in 30 and forces a miss with a random
                // direction.
                randomForMissShot = UnityEngine.Random.Range(0, 30);  // AI Missing shot
            }
            if (randomForMissShot == 13)
            {
                forceWontHitFinally = true;
                vectorDirection.y = UnityEngine.Random.Range(1, -3);
                vectorDirection.y = vectorDirection.y < 0 ? -1 * UnityEngine.Random.Range(1.2f, 2f) : UnityEngine.Random.Range(0f, 1);
                vectorDirection.x = (BallDeliverer.bd.finalBallPosition.position.x - Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x) * 0.55f;
                vectorDirection.x += UnityEngine.Random.Range(-0.2f, 0.2f);
            }
            else if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
            {
                // For a right-hander, a ball finishing with x below 0.2 gets a second miss roll
                // from 0 to 24, giving 13 a 1-in-25 chance. Between 0.2 and 0.4 the shot is flat
                // with y = 0, and beyond that the loft is random from 0 to 0.9.
                if (BallDeliverer.bd.finalBallPosition.position.x < 0.2f)
                {
                    randomForMissShot = UnityEngine.Random.Range(0, 25);
                    if (randomForMissShot == 13)
                    {
                        forceWontHitFinally = true;
                        vectorDirection.y = 0.1f;
                        vectorDirection.x = BallDeliverer.bd.finalBallPosition.position.x - Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x * 0.75f;
                    }
                    else
                    {
                        vectorDirection.y = UnityEngine.Random.Range(0.2f, -0.5f);
                        vectorDirection.x = BallDeliverer.bd.finalBallPosition.position.x + Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x * 0.75f;
                    }
                }
                else
                {
                    if (BallDeliverer.bd.finalBallPosition.position.x < 0.4f && BallDeliverer.bd.finalBallPosition.position.x > 0.2f)
                        vectorDirection.y = 0;
                    else
                        vectorDirection.y = UnityEngine.Random.Range(0f, 0.9f);
                    vectorDirection.x = BallDeliverer.bd.finalBallPosition.position.x + Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x * 0.75f;
                }
            }
            else
            {
                // The left-handed case mirrors these limits in x, with its miss roll from 0 to 19.
                if (BallDeliverer.bd.finalBallPosition.position.x > -0.2f)
                {
                    randomForMissShot = UnityEngine.Random.Range(0, 20);
                    if (randomForMissShot == 13)
                    {
                        forceWontHitFinally = true;
                        vectorDirection.y = 0.1f;
                        vectorDirection.x = BallDeliverer.bd.finalBallPosition.position.x - Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x * 0.75f;
                    }
                    else
                    {
                        vectorDirection.y = UnityEngine.Random.Range(0.2f, -0.5f);
                        vectorDirection.x = BallDeliverer.bd.finalBallPosition.position.x + Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x * 0.75f;
                    }
                }
                else
                {
                    if (BallDeliverer.bd.finalBallPosition.position.x > -0.4f && BallDeliverer.bd.finalBallPosition.position.x < -0.2f)
                        vectorDirection.y = 0;
                    else
                        vectorDirection.y = UnityEngine.Random.Range(0f, 0.9f);
                    vectorDirection.x = BallDeliverer.bd.finalBallPosition.position.x + Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position.x * 0.75f;
                }
            }
            swipeeee.direction = vectorDirection;
            if (ShotSelector.ss.isAvailableThenSelectShotAndHit(swipeeee, ballCharForr, batsmanAnimator))
            {

            }
            // Clears the run timing for the coming ball and rolls the running policy that
            // runningAIUpdate will use.
            delay = 0f;
            canAIRun = false;
            randomConditionForRunOut = Random.Range(0, 6);        // 16 % chance
        }
    }

    /// <summary>
    /// Accepts one user swipe per ball, only after delivery and only when the tutorial approves the
    /// swipe for the current over. userSwipeAccepted stays on the ball, so later swipes for the
    /// same ball are ignored.
    /// </summary>
    void UserBatting()
    {
        if (Match.mmd.currentInnings.inningStates == "balldelivered_3")
            TutorialManager.instance.ballTravellingOnPitch();

        if (Swipe.isSwipeAvailable && Match.mmd.currentInnings.inningStates == "balldelivered_3" && !BallInformationHolder.ballInfo.ballchar.userSwipeAccepted && TutorialManager.instance.checkForCorrectSwipe(Match.mmd.currentInnings.overManager.currentOver))
        {
            BallChar ballCharForr = BallInformationHolder.ballInfo.ballchar;
            ballCharForr.userSwipeAccepted = true;

            Vector3 ballPositionSwiped = BallInformationHolder.ballInfo.myTransform.position;
            float bTimeinSwiped = BallDeliverer.bd.timeInFlightSinceBowled;
            BallInformationHolder.ballInfo.ballPositionWhenSwiped = BallInformationHolder.ballInfo.transform.position;
            TutorialManager.instance.hideSwipeToPlayShot();
            TutorialManager.instance.hidePitchUIInstructions();
            if (ShotSelector.ss.isAvailableThenSelectShotAndHit(Swipe.swipeGesture, ballCharForr, batsmanAnimator))
            {
            }
            InGameIAPElements.instance.showBattingPanel = false;
        }
    }
    /// <summary>
    /// Same swipe handling as UserBatting. In addition, during the bowler's run-up, touch drags are
    /// read for strafing.
    /// </summary>
    void UserBatting2()
    {
        if (Match.mmd.currentInnings.inningStates == "balldelivered_3")
            TutorialManager.instance.ballTravellingOnPitch();
        if (Match.mmd.currentInnings.inningStates == "bowlerRuning_2")
            updatePowerMeterAndStrafeDrag();

        if (Swipe.isSwipeAvailable && Match.mmd.currentInnings.inningStates == "balldelivered_3" && !BallInformationHolder.ballInfo.ballchar.userSwipeAccepted && TutorialManager.instance.checkForCorrectSwipe(Match.mmd.currentInnings.overManager.currentOver))
        {
            BallChar ballCharForr = BallInformationHolder.ballInfo.ballchar;
            ballCharForr.userSwipeAccepted = true;

            Vector3 ballPositionSwiped = BallInformationHolder.ballInfo.myTransform.position;
            float bTimeinSwiped = BallDeliverer.bd.timeInFlightSinceBowled;
            BallInformationHolder.ballInfo.ballPositionWhenSwiped = BallInformationHolder.ballInfo.transform.position;
            TutorialManager.instance.hideSwipeToPlayShot();
            TutorialManager.instance.hidePitchUIInstructions();
            if (ShotSelector.ss.isAvailableThenSelectShotAndHit(Swipe.swipeGesture, ballCharForr, batsmanAnimator))
            {
            }
            InGameIAPElements.instance.showBattingPanel = false;
        }
    }
    public BallChar lastBallForWhichSwipeWasGenerated;


    
    /// <summary>
    /// Neither this nor v is read by any code in this file.
    /// </summary>
    Vector2? lastMousePosition;
    Vector3 v = new Vector3();
	/// <summary>
	/// Counts only moves that are mostly horizontal. A delta of (30, 10) adds 30 toward a strafe,
	/// while (10, 30) is ignored.
	/// </summary>
	private void processDrag(Touch t)
	{
        if (t.phase == TouchPhase.Moved)
        {
            Vector2 ss;
            ss = FixTouchDelta(t);
            
            if (Mathf.Abs(ss.x) > Mathf.Abs(ss.y))
            {
                setStrafe(ss.x);
            }
        }
	}
       
    public static Vector2 FixTouchDelta(Touch aT)
    {
        // delta position is expressed as pixels / frame. However if the frame rate
        // changes the delta position will change as well. For such things pixels 
        // per second would be better. Due to capping the frame rate, pausing the game
        // or debugger stops, the delta position will change a lot. Therefore we need
        // to fix the touch delta by the factor Time.deltaTime / Touch.deltaTime
        // Time.deltaTime is the duration of the latest frame
        // Touch.deltaTime is the duration between the last two touch updates.
        // Both are in seconds.
        // One might think, Touch.deltaTime always represents the time between two
        // frames, but it is not! If the touch screen provides significant more
        // updates then the frame rate Touch.deltaTime may be significantly smaller
        // then the frame time. On the flip side if the frame rate drops below the
        // touch update rate, the delta time may aswell be much higher then the
        // frame time. (just some nnumbers for clarity) Below, i call this as
        // future / past frames. A *future* frame means there will be other touch
        // updates before the frame happens. And *past* frame means the last touch
        // update was a some time ago, but the frame already happended in between / after
        // the last touch update happened. If we simply use the plain touch delta
        // this would cause a non continuous movement if the time scale doesn't fit.
        // For example if you try to *draw a line*, your finger moves straight, but
        // without using the delta time fix, the line may vary in thickness. In the
        // end thats no magic, you can simply adjust the delta position by the
        // inverse of the time ratio:
        // deltaTimeRatio = Time.deltaTime / Touch.deltaTime
        // adjustedDelta = touch.deltaPosition * deltaTimeRatio
        // This gives you the same pixel movement as if the time would fit perfectly.
        // And I repeat: no touch delta = no pixel movement. We don't make up pixels
        // out of nowhere.
        // There is one catch: if the frame rate and touch rate are really far apart
        // then after an update there may not bee a new frame in time. This could be
        // avoided via accumulating the adjusted pixel movements and deducting the
        // rendered movement. Effectively using a pixel buffer. But you may get a
        // constant lag.
        // There is another problem you may have with the delta position. You may
        // wonder why the delta position is smaller when you check it directly within
        // *Update* or maybe directly after Input.Update(). That is because Input.Update
        // is the first function which is called in Unity's player code each frame.
        // The time measurement which represent the current frame (Time.deltaTime)
        // is actually double buffered. Therefore in Input.Update it is still using
        // the time from the last frame. From my tests, in LateUpdate the time has
        // already advanced. On some systems it even happens after the first Update.
        float timeRatio = Time.deltaTime / aT.deltaTime;
        // A touch deltaTime of zero gives NaN or infinity. In that case the raw pixel delta is
        // returned unscaled.
        if (float.IsNaN(timeRatio) || float.IsInfinity(timeRatio))
            timeRatio = 1;
        return aT.deltaPosition * timeRatio;
    }
    
}
