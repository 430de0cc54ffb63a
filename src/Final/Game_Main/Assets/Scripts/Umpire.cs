/*
 * Runs the umpire for each delivery: UmpireUpdate starts _UmpireCorutine once per ball through the
 * Timing scheduler. The coroutine plays decision signals through a cut-scene camera, updates
 * commentary, the over record and player statistics, saves the match, may play a replay, queues
 * 50/100 and over-based cut scenes, and checks for the end of an innings or match. It sets
 * changeState as its last step so the next UmpireUpdate call can stop the umpire routines and
 * return the innings to its begin state. Separately, goToPosition, _goToPosition and
 * _lookAtTargetRoutine move the umpire toward a runner-side spot while the ball is in play,
 * walking or running depending on how soon the ball can come back. StopUmpireCoroutine kills those
 * routines, clears the per-ball latches and puts the umpire back at his standing spot. Other
 * scripts reach the single instance through the static ump set in Awake.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;
using MovementEffects;

public class Umpire : MonoBehaviour
{
    #region enums

    /// <summary>
    /// Movement labels for the umpire. The integers goToPosition writes to the Ump_movement
    /// parameter (0, 2, 3, 4) line up with WALK, R_WALK, RUN and R_RUN in this order.
    /// </summary>
    [Serializable]
    public enum umpMoveAnimNo
    {
        WALK,
        W_TURN,
        R_WALK,
        RUN,
        R_RUN,
        READY
    }

    #endregion

    /// <summary>
    /// Start puts one of these two textures on the shared umpire material depending on the game
    /// mode, then drops the reference to the other.
    /// </summary>
    [HeaderAttribute("Umpire Material")]
    public Material umpireMat;
    public Texture umpireTestMatchTex;
    public Texture umpireOneDayTex;
    [HeaderAttribute("---")]

    public Animator animator;
    /// <summary>
    /// Values written to the animator's DecisionAnim integer before the PlayAnim trigger; sixAnim
    /// keeps the default 0.
    /// </summary>
    private int sixAnim;
    private int fourAnim = 1;
    private int wideBallAnim = 2;
    private int noBallAnim = 3;
    private int outAnim = 4;
    private int freeHitAnim = 5;
    private int notOutAnim = 6;
    private int idleAnim = -1;
    /// <summary>
    /// Set to 0.7 in Start, so each decision wait of 2.0 / speedFactor + 0.2 comes to about 3.06
    /// seconds, or about 3.16 seconds with the 0.3 used for a four.
    /// </summary>
    private float speedFactor;
    /// <summary>
    /// Single instance assigned in Awake, so other scripts can reach the umpire without a scene
    /// lookup.
    /// </summary>
    public static Umpire ump;
    public BallInformationHolder ballInfoHolder;
    public ShadowMaker shadow;
    /// <summary>
    /// Set to true after a four, a six, a wide, a no-ball run out and an LBW check; nothing in this
    /// class clears it.
    /// </summary>
    public bool isReadyAnimRequire = false;
    bool executeOnce;
    /// <summary>
    /// Latch so UmpireUpdate starts the decision coroutine only once per ball; it is cleared when
    /// changeState is handled or by resetUmpireBools.
    /// </summary>
    public bool startedCouritine = false;

    /// <summary>
    /// Last camera variant picked by activateUmpireCam, from 1 to 4.
    /// </summary>
    public int randomNumber;
    private Animator umpireCamAnimator;
    Quaternion orientationBeforeMovingOutOfStadium;
    /// <summary>
    /// Raised as the final step of _UmpireCorutine; UmpireUpdate watches it to run the end-of-ball
    /// reset.
    /// </summary>
    public bool changeState;

    public GameObject MatchMakingData;
    public GameObject BeginningCamera;

    /// <summary>
    /// Handles of the two movement coroutines, kept so StopUmpireCoroutine can kill them by handle.
    /// </summary>
    [NonRuntimeSerializedField]
    CoroutineHandle _goToPosition_instance;
    [NonRuntimeSerializedField]
    CoroutineHandle _lookAtTargetRoutine_instance;

    public Vector3 onFinishLookAt;
    public umpMoveAnimNo umpmoveAnimNo;

    /// <summary>
    /// Filled by goToPosition from the closest fielder's interception point, to estimate how long
    /// the ball takes to come back.
    /// </summary>
    Vector3 throwPoint, ballPositionAtThrow;
    Vector3 startPos, endPos;
    Quaternion reqRotation;


    /// <summary>
    /// runOnlyOnceTime latches goToPosition once per ball, moveLeftSideNew remembers which side was
    /// chosen so lookAtTarget picks the matching end spot, and isUmpireRunning selects the running
    /// or walking timings.
    /// </summary>
    private bool runOnlyOnceTime, moveLeftSideNew, isUmpireRunning;

    /// <summary>
    /// animNo drives the outward move and revAnimNo the turn toward the end spot; both are set in
    /// goToPosition.
    /// </summary>
    int animNo, revAnimNo;
    float timeToReachInterceptionPoint, ballDistance, ballReturnTime, inTime;
    /// <summary>
    /// Lerp tuning for the outward leg (p, q) and the turn leg (rev_p, rev_q); goToPosition sets
    /// them to zero and then fills them when a closest fielder exists.
    /// </summary>
    float pLerpFactor, qLerpFactor, rev_pLerpFactor, rev_qLerpFactor;

    /// <summary>
    /// Latch so UmpireWaitBowler fires its waiting trigger only once per ball; StopUmpireCoroutine
    /// clears it.
    /// </summary>
    private bool atOnce = false;

    void Awake()
    {
        // Assigned in Awake so the instance is already set before any other script's Start reads
        // Umpire.ump.
        ump = this;
    }

    void Start()
    {
        // Cached here and read again by the LBW check and goToPosition;
        // BallInformationHolder.ballInfo must already exist when Start runs.
        ballInfoHolder = BallInformationHolder.ballInfo;
        changeState = false;
        MatchMakingData = GameObject.Find("MatchMakingData");
        speedFactor = 0.7f;

        // Test matches get the Test texture and every other mode gets the one-day texture; the
        // texture that is not used is set to null.
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            umpireMat.mainTexture = umpireTestMatchTex;
            umpireOneDayTex = null;
        }
        else
        {
            umpireMat.mainTexture = umpireOneDayTex;
            umpireTestMatchTex = null;
        }
    }

    public void TakeDecisionAndAnimate()
    {
        executeOnce = false;
    }

    public void UmpireUpdate()
    {
        // On the first call after a reset, the method stops recording, hides the run buttons and
        // starts the decision coroutine. The coroutine is started only when Switch_To_MEC is set,
        // and CancelWith ties its lifetime to this game object.
        if (!startedCouritine)
        {
            startedCouritine = true;
            RecordManager.Instance.stopRecording();

            BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();

            if (SwitchingCoroutine.instance.Switch_To_MEC)
                Timing.RunCoroutine(_UmpireCorutine().CancelWith(gameObject));
        }

        // When the coroutine has finished, the umpire is reset, the bounce pointer is hidden and
        // the innings goes back to its begin state. Both flags are then cleared so the next ball
        // starts a fresh coroutine.
        if (changeState)
        {
            // StopUmpireCoroutine returns early while onlyCallOnce is true, so it is cleared here
            // to make sure the reset really runs.
            onlyCallOnce = false;
            StopUmpireCoroutine();
            BounceAt.bt.hidePointer();
            Match.mmd.currentInnings.changeState_Umpire_BeginState();
            changeState = false;
            startedCouritine = false;
        }
    }

    public void activateUmpireCam()
    {
        // Switches to the umpire cut-scene camera. Its Animator is fetched on first use and then
        // cached.
        CamManager.cm.activateCutSceneCam(CamManager.cm.umpireCam.gameObject);
        if (umpireCamAnimator == null)
        {
            umpireCamAnimator = CamManager.cm.umpireCam.GetComponent<Animator>();
        }
        // Random.Range with int arguments leaves out the upper bound, so the camera animation gets
        // a value from 1 to 4 before callDecisionBase is triggered.
        randomNumber = UnityEngine.Random.Range(1, 5);
        umpireCamAnimator.SetInteger(AnHash.animNo, randomNumber);
        umpireCamAnimator.SetTrigger(AnHash.callDecisionBase);
    }

    /// <summary>
    /// Decide playback or not new system
    /// </summary>
    public IEnumerator<float> _UmpireCorutine()
    {
        //getlatestBallInfo
        BallChar bc = BallInformationHolder.ballInfo.ballchar;

        // The HUD shows the decision from the same ball data that the checks below read.
        GameHUD.instance.updateHUDUmpireDecision(bc);

        //Umpire Decision
        if (bc.isFour)
        {
            // Four and six are handled as alternatives. Each one shows the camera and the pop-up,
            // plays the signal, waits about three seconds so the animation can finish, and then
            // restores the main camera setup.
            activateUmpireCam();
            UmpireDecisionPops.instance.popFOUR();
            isReadyAnimRequire = true;
            animator.SetInteger(AnHash.DecisionAnim, fourAnim);
            animator.SetTrigger(AnHash.PlayAnim);
            yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.3f);
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
            MainCameraAnimation.instance.ResetMainCameraConfigurations();
        }
        else if (bc.isSix)
        {
            activateUmpireCam();
            UmpireDecisionPops.instance.popSIX();
            isReadyAnimRequire = true;
            animator.SetInteger(AnHash.DecisionAnim, sixAnim);
            animator.SetTrigger(AnHash.PlayAnim);
            yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
            MainCameraAnimation.instance.ResetMainCameraConfigurations();
        }
        // Checked separately from the boundary branch. The flag is cleared as soon as it is read,
        // so this not-out signal plays only once for this ball data.
        if (bc.isNotRunOut)
        {
            bc.isNotRunOut = false;
            activateUmpireCam();
            UmpireDecisionPops.instance.popNOTOUT();
            animator.SetInteger(AnHash.DecisionAnim, notOutAnim);
            animator.SetTrigger(AnHash.PlayAnim);
            yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
        }

        //if ball is no 
        if (bc.isNoBall)
        {
            // A no-ball with a run out plays three signals in a row: no ball, then free hit except
            // in Test mode, then out. Each signal waits for its animation before the next one
            // starts.
            if (bc.isWicket && bc.outType == OUT_TYPE.RUNOUT)
            {
                activateUmpireCam();

                try
                {if (bc.outType == OUT_TYPE.RUNOUT)
                    {
                        //NoBall and RunOut
                    }
                    else if (bc.outType == OUT_TYPE.BOLD)
                    {
                        //NoBall and Bowled
                    }
                    else if (bc.outType == OUT_TYPE.CATCH)
                    {
                        //NoBall and Catch
                    }
                }
                catch
                {
                    //When Default
                }
                // Each signal follows the same pattern: pop-up, set DecisionAnim, fire PlayAnim,
                // then wait so the animations do not overlap.
                UmpireDecisionPops.instance.popNOBALL();
                animator.SetInteger(AnHash.DecisionAnim, noBallAnim);
                animator.SetTrigger(AnHash.PlayAnim);
                yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
                // The free-hit signal is skipped in Test matches; every other mode shows it after
                // a no-ball.
                if (Match.mmd.gameMode.mode != Mode.TEST)
                {
                    UmpireDecisionPops.instance.popFREEHIT();
                    animator.SetInteger(AnHash.DecisionAnim, freeHitAnim);
                    animator.SetTrigger(AnHash.PlayAnim);
                    yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
                }
                UmpireDecisionPops.instance.popOUT();
                isReadyAnimRequire = true;
                animator.SetInteger(AnHash.DecisionAnim, outAnim);
                animator.SetTrigger(AnHash.PlayAnim);
                yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
                // The dismissed player becomes previousBatsman: the striker if the striker is
                // marked out, otherwise the runner.
                Match.mmd.currentInnings.battingTeam.previousBatsman = Match.mmd.currentInnings.battingTeam.currentBatsman.isOut ? Match.mmd.currentInnings.battingTeam.currentBatsman : Match.mmd.currentInnings.battingTeam.runner;

                CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
                //Replay is not needed
            }
            else if (bc.isWicket)
            {
                // A no-ball with any other kind of wicket gets only the no-ball and free-hit
                // signals. No out is shown and previousBatsman is left unchanged.
                activateUmpireCam();

                UmpireDecisionPops.instance.popNOBALL();
                animator.SetInteger(AnHash.DecisionAnim, noBallAnim);
                animator.SetTrigger(AnHash.PlayAnim);
                yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
                if (Match.mmd.gameMode.mode != Mode.TEST)
                {
                    UmpireDecisionPops.instance.popFREEHIT();
                    animator.SetInteger(AnHash.DecisionAnim, freeHitAnim);
                    animator.SetTrigger(AnHash.PlayAnim);
                    yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
                }

                CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
            }
            else
            {
                // A plain no-ball gets the same two signals without any wicket handling.
                activateUmpireCam();
                UmpireDecisionPops.instance.popNOBALL();
                animator.SetInteger(AnHash.DecisionAnim, noBallAnim);
                animator.SetTrigger(AnHash.PlayAnim);
                yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
                if (Match.mmd.gameMode.mode != Mode.TEST)
                {
                    UmpireDecisionPops.instance.popFREEHIT();
                    animator.SetInteger(AnHash.DecisionAnim, freeHitAnim);
                    animator.SetTrigger(AnHash.PlayAnim);
                    yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
                }

                CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
                //Replay is not needed
            }
        }
        //If ball is Not No Ball
        else if (bc.isWicket && bc.outType != OUT_TYPE.LBW)
        {
            // On a legal ball, every wicket except LBW is signalled here. LBW is handled later
            // through the leg-hit block.
            activateUmpireCam();
            try
            {
                if (bc.outType == OUT_TYPE.RUNOUT)
                {
                    //Out RunOut
                }
                else if (bc.outType == OUT_TYPE.BOLD)
                {
                    //Out Bowled
                }
                else if (bc.outType == OUT_TYPE.CATCH)
                {
                    //Out Catch
                }
            }
            catch
            {
                //When Default
            }
            UmpireDecisionPops.instance.popOUT();
            animator.SetInteger(AnHash.DecisionAnim, outAnim);
            animator.SetTrigger(AnHash.PlayAnim);
            yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);

            // The striker is always recorded as previousBatsman on this path, whatever the
            // outType.
            Match.mmd.currentInnings.battingTeam.previousBatsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
        }


        //Second If Check
        if (bc.isWideBall)
        {
            // Wides are checked on their own, so a wide signal can follow any signal already
            // played for this ball.
            activateUmpireCam();
            UmpireDecisionPops.instance.popWIDE();
            isReadyAnimRequire = true;
            animator.SetInteger(AnHash.DecisionAnim, wideBallAnim);
            animator.SetTrigger(AnHash.PlayAnim);
            yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
        }


        if (!bc.isStruckByBat)
        {
            // The stadium banners are switched to material 1 whenever the bat did not strike the
            // ball.
            StadiumBanners.instance.assignMat(1);
        }
        //Third If Check
        if (bc.isHitByLeg)
        {
            // After a leg hit, the umpire gives out only when the holder's isOutByLBW flag is set
            // and the ball is not a no-ball. Otherwise he gives not out.
            activateUmpireCam();

            if (ballInfoHolder.isOutByLBW && !bc.isNoBall)
            {
                UmpireDecisionPops.instance.popOUT();
                animator.SetInteger("DecisionAnim", outAnim);
                Match.mmd.currentInnings.battingTeam.previousBatsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
                // The LBW flag is consumed here so it cannot carry over to the next ball.
                ballInfoHolder.isOutByLBW = false;
            }
            else
            {
                UmpireDecisionPops.instance.popNOTOUT();
                animator.SetInteger("DecisionAnim", notOutAnim);
            }
            animator.SetTrigger("PlayAnim");
            yield return Timing.WaitForSeconds(2.0f / speedFactor + 0.2f);
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
            // Cleared after the signal so the same ball data does not trigger it again.
            bc.isHitByLeg = false;
        }

        // Clears every decision pop-up before the bookkeeping below starts.
        UmpireDecisionPops.instance.hideAllAnimations();

        //COMMENTRY
        if (!bc.isNoBall && !bc.isWideBall && !bc.isWicket && Match.mmd.currentInnings.overManager.lastBall != null)
        {
            // Commentary plays only for legal, non-wicket balls that have a recorded last ball.
            // Dots, singles and twos get a line here; threes and boundaries do not.
            if (bc.isDot)
            {
                CommentryAudio.ca.DotBall(Match.mmd.currentInnings.overManager.lastBall);
            }
            else if (bc.runScore == 1 && !bc.reachedBoundary)
            {
                CommentryAudio.ca.BattingSingle();
            }
            else if (bc.runScore == 2 && !bc.reachedBoundary)
            {
                CommentryAudio.ca.BattingDouble();
            }
        }

        // The ball is added to the over first. Right after this, a current over with zero balls is
        // taken to mean that this ball finished the previous over.
        Match.mmd.currentInnings.overManager.UpdateBall(ballInfoHolder.ballchar, false);

        if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
        {
            // At the end of an over, the even or odd over number picks which event name is sent.
            // Both events also need checkIfEvenOddOverIsToBeShown and the ads-available flag.
            if (Match.mmd.currentInnings.overManager.currentOver.overNo % 2 == 0)
            {
                if (checkIfEvenOddOverIsToBeShown())
                {
                    if (SwitchKill.IsNcAdsAvailable)
                    {
                        //Neocortex Integration
                        NeocortexData.Neocortex.onCustomEventG("OnCustomEvenOver", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
                    }
                }
            }
            else
            {
                if (checkIfEvenOddOverIsToBeShown())
                {
                    if (SwitchKill.IsNcAdsAvailable)
                    {
                        //Neocortex Integration
                        NeocortexData.Neocortex.onCustomEventG("OnCustomOddOver", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
                    }
                }
            }
            // The event refresh is skipped while the current over number is 0.
            if (Match.mmd.currentInnings.overManager.currentOver.overNo != 0)
            {
                GreedyGame.Runtime.GreedyGameAgent.Instance.startEventRefresh();
            }
        }

        // From the fifth ball of an over onward, the banners are set to material 1 again.
        if (Match.mmd.currentInnings.overManager.currentOver.balls.Count >= 5)
        {
            StadiumBanners.instance.assignMat(1);
        }


        //-----------------------------------------For Statistics---------------------
        Match.mmd.currentInnings.battingTeam.updateBatsman(ballInfoHolder.ballchar);
        Match.mmd.currentInnings.bowlingTeam.updateBowler(ballInfoHolder.ballchar, Match.mmd.currentInnings.overManager);

        // These are read after updateBatsman and updateBowler, so the milestone checks below see
        // the run totals that include this ball.
        Player currentBatsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
        Player runner = Match.mmd.currentInnings.battingTeam.runner;
        //---------------------------------As Statistics Considered Restored------------------------------
        if (!checkIfInningOrMatchSummary() && Match.mmd.gameMode != GameMode.multiplayer)
        {
            // The match is saved only when this ball ends neither the innings nor the match, and
            // never in multiplayer.
            Serialise();
        }

        #region fourORsix_HalfCentury
        //If four is hit
        if (bc.reachedBoundary || bc.isWicket || bc.runScore > 2)
        {
            // A replay is considered for boundaries, wickets and three or more runs. It is skipped
            // when any 50 or 100 celebration is pending, so the cut scene takes its place.
            if (!isBatsmanOrRunner_CenturyOrHalfCentury(runner, currentBatsman))
            {
                // skipByTime is passed to startPlayBack. It stays 0.5 for bowled dismissals and
                // for spinners, and becomes 1.0 for isFastBowler and 2.5 for isSFastBowler.
                float skipByTime = 0.5f;
                if (bc.outType != OUT_TYPE.BOLD)
                {
                    if (bc.bowler.info.ability.isSpinBowler)
                    {
                        skipByTime = 0.5f;
                    }
                    else if (bc.bowler.info.ability.isFastBowler)
                    {
                        skipByTime = 1.0f;
                    }
                    else if (bc.bowler.info.ability.isSFastBowler)
                    {
                        skipByTime = 2.5f;
                    }
                }

                // Playback also needs replays turned on in the preferences, no active tutorial and
                // an innings that has not been declared.
                if (Prefences.p.IsReplayActive() && !TutorialManager.instance.isFTUEActive && !Match.mmd.currentInnings.declaredInnings)
                {
                    RecordManager.Instance.startPlayBack(skipByTime);
                    yield return Timing.WaitForOneFrame;
                }
            }
        }

        // Waits for any replay to finish before queuing cut scenes. If nothing is playing, the
        // loop ends at once.
        while (RecordManager.Instance.isPlaying)
        {
            yield return Timing.WaitForOneFrame;
        }

        // The runner is checked before the striker. The half-century test comes first, so a player
        // who is past 100 but has not celebrated 50 gets the 50 cut scene now and the 100 one on a
        // later ball.
        if (isPlayer_HalfCentury(runner))
        {
            runner.hasCelebrated50 = true;
            CurrentBatsman50Or100.instance.playerRole = runner.playerRole;
            CutSceneManager.csm.addCutScene(CurrentBatsman50Or100.instance);
        }
        else if (isPlayer_Century(runner))
        {
            runner.hasCelebrated100 = true;
            CurrentBatsman50Or100.instance.playerRole = runner.playerRole;
            // Also unlocks an achievement through the play-services script.
            CutSceneManager.csm.addCutScene(CurrentBatsman50Or100.instance);
            //UnlockAchievement_Century
            PlayServicesScript.instance.unlockAchievement("YOUR_CENTURY_ACHIEVEMENT_ID");
        }

        // Same rules for the striker. Both players can queue a cut scene on the same ball, and
        // each one sets playerRole on the shared CurrentBatsman50Or100 instance.
        if (isPlayer_HalfCentury(currentBatsman))
        {
            currentBatsman.hasCelebrated50 = true;
            CurrentBatsman50Or100.instance.playerRole = currentBatsman.playerRole;

            CutSceneManager.csm.addCutScene(CurrentBatsman50Or100.instance);
        }
        else if (isPlayer_Century(currentBatsman))
        {
            currentBatsman.hasCelebrated100 = true;
            CurrentBatsman50Or100.instance.playerRole = currentBatsman.playerRole;
            CutSceneManager.csm.addCutScene(CurrentBatsman50Or100.instance);
            //UnlockAchievement_Century
            PlayServicesScript.instance.unlockAchievement("YOUR_CENTURY_ACHIEVEMENT_ID");
        }

        //For Summer Edition
        if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 &&
                    Match.mmd.currentInnings.overManager.currentOver.overNo == 2 &&
                    Match.mmd.noOfOvers >= 2 && !TutorialManager.IsFTUEActive)
        {
            // As over 2 closes, in a match of at least two overs and outside the tutorial, the
            // hawk-eye and wagon-wheel cut scenes are queued after any milestone scene.
            CutSceneManager.csm.addCutScene(HawkEyeCutScene.instance);
            WagonWheelCutScene.instance.enabled = true;
            CutSceneManager.csm.addCutScene(WagonWheelCutScene.instance);
        }
        #endregion

        #region FourORSixThreeWithBoundary
        // Runs after the save and the cut-scene queuing, so the summary decision uses the totals
        // that include this ball.
        UmpireMatchSummaryOrInningSummaryChecksAndShow();
        #endregion

        #region iAp
        InGameIAPElements.instance.hideAllSelectedSpecialShot();
        #endregion
        // Last step: the next UmpireUpdate sees this flag and runs the reset.
        changeState = true;
    }

    //Umpire Final Checks For Match/Inning Summary
    public void UmpireMatchSummaryOrInningSummaryChecksAndShow()
    {
        // The end of the match takes precedence over the end of an innings. In the tutorial,
        // isComplete is set before the tutorial-complete screen is shown; otherwise it is set
        // after the match summary is shown.
        if (checkIfMatchSummary(Match.mmd.currentInnings))
        {
            if (Prefences.p.IsFTUE)
            {
                Match.mmd.currentInnings.isComplete = true;
                MatchSummary.ms.showTutorialComplete();
            }
            else
            {
                MatchSummary.ms.showMatchSummary();
                Match.mmd.currentInnings.isComplete = true;
            }
        }
        else if (checkInningComplete(Match.mmd.currentInnings))
        {
            // When an innings ends, isComplete is set first. Commentary then plays for all out,
            // for overs running out (more entries than noOfOvers, for example 6 in a 5-over game,
            // outside Test mode), or for both.
            Match.mmd.currentInnings.isComplete = true;

            if (!Prefences.p.IsFTUE)
            {
                if (Match.mmd.currentInnings.wicketsFallen >= 10)
                    CommentryAudio.ca.InningOverAllOut();
                if (Match.mmd.currentInnings.overManager.overs.Count > Match.mmd.noOfOvers && Match.mmd.gameMode.mode != Mode.TEST)
                    CommentryAudio.ca.InningOverOversFinished();

                if (SwitchKill.IsNcAdsAvailable)
                {
                    //Neocortex Integration
                    NeocortexData.Neocortex.onCustomEventG("OnCustomInningComplete", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
                }
            }
        }
    }

    public void moveUmpireOutOfStadium()
    {
        // Parks the umpire far from the field at (1000, 1000, 1000) instead of disabling him;
        // returnUmpireToStadium puts him back.
        transform.position = new Vector3(1000, 1000, 1000);
    }

    public void returnUmpireToStadium()
    {
        transform.position = StdPositions.s.umpirePosition.position;
    }

    public void resetUmpireBools()
    {
        // Clears both per-ball latches so the next UmpireUpdate starts a new decision coroutine.
        changeState = false;
        startedCouritine = false;
    }

    #region for match Summary n Innings Summary
    bool checkInningComplete(Innings endInnings)
    {
        // In the tutorial, the innings ends as soon as over number 1 holds 3 balls, whatever the
        // mode.
        if (Prefences.p.IsFTUE && endInnings.overManager.currentOver.overNo == 1 && endInnings.overManager.currentOver.balls.Count == 3)
        {
            return true;
        }
        else
        {
            // Chase and full games end an innings at 10 wickets or when the overs run out. Test
            // innings end only at 10 wickets, and any other mode returns false.
            switch (Match.mmd.gameMode.mode)
            {
                case (Mode.CHASETARGET):
                    if (endInnings.wicketsFallen >= 10 || endInnings.overManager.overs.Count > Match.mmd.noOfOvers)
                        return true;
                    break;

                case (Mode.FULLGAME):
                    if (endInnings.wicketsFallen >= 10 || endInnings.overManager.overs.Count > Match.mmd.noOfOvers)
                        return true;
                    break;

                case (Mode.TEST):
                    if (endInnings.wicketsFallen >= 10)
                    {
                        Debug.Log("endInnings.wicketsFallen >= 10 ");
                        return true;
                    }
                    break;
            }
            return false;
        }
    }

    bool checkIfEvenOddOverIsToBeShown()
    {
        // Gives false when the innings has already ended by wickets or overs. It also gives false
        // when the runs have reached the target in a second innings, or in any innings outside
        // full and Test games. For example, a chase at 150 against a target of 150 sends no over
        // event.
        Innings innings = Match.mmd.currentInnings;
        bool ret = true;
        if (innings.wicketsFallen >= 10 || innings.overManager.overs.Count > Match.mmd.noOfOvers)
        {
            ret = false;
        }
        if (!Match.mmd.currentInnings.isFirstInnings ||
            (Match.mmd.gameMode.mode != Mode.FULLGAME && Match.mmd.gameMode.mode != Mode.TEST))
        {
            if (innings.overManager.totalRuns >= Match.mmd.target)
            {
                ret = false;
            }
        }
        return ret;
    }

    public void displayCorrectSheet()
    {
    }

    #region updateCheck
    bool isPlayer_HalfCentury(Player player)
    {
        bool ret;

        bool isRunnerGetOutBeforeCrossingHalfCentury = false;
        // The roles "Runner1" and "Batsman0" each look at the other player's isOut. A player is
        // not celebrated on a ball where the partner is out, and players with other roles skip the
        // partner check.
        if (player.playerRole == "Runner1")
        {
            isRunnerGetOutBeforeCrossingHalfCentury = Match.mmd.currentInnings.battingTeam.currentBatsman.isOut;
        }
        else if (player.playerRole == "Batsman0")
        {
            isRunnerGetOutBeforeCrossingHalfCentury = Match.mmd.currentInnings.battingTeam.runner.isOut;
        }

        // The player also needs at least 50 runs, no earlier 50 celebration, must not be out, and
        // the tutorial must not be active.
        if (player.runsScored >= 50 && !player.hasCelebrated50 && !player.isOut
            && !isRunnerGetOutBeforeCrossingHalfCentury && !TutorialManager.IsFTUEActive)
        {
            ret = true;
        }
        else
        { ret = false; }

        return ret;
    }

    bool isPlayer_Century(Player player)
    {
        bool ret;
        bool isRunnerGetOutBeforeCrossingCentury = false;
        // Same partner rule as the half-century check, with a threshold of 100 and the
        // hasCelebrated100 flag.
        if (player.playerRole == "Runner1")
        {
            isRunnerGetOutBeforeCrossingCentury = Match.mmd.currentInnings.battingTeam.currentBatsman.isOut;
        }
        else if (player.playerRole == "Batsman0")
        {
            isRunnerGetOutBeforeCrossingCentury = Match.mmd.currentInnings.battingTeam.runner.isOut;
        }

        if (player.runsScored >= 100
            && !player.hasCelebrated100 && !player.isOut
            && !isRunnerGetOutBeforeCrossingCentury
            && !TutorialManager.IsFTUEActive)
        {
            ret = true;
        }
        else
        { ret = false; }
        return ret;
    }

    bool isBatsmanOrRunner_CenturyOrHalfCentury(Player runner, Player currentbatsman)
    {
        bool ret;
        // True if either player qualifies for either milestone on this ball; _UmpireCorutine uses
        // it to skip the replay.
        if (isPlayer_Century(runner) || isPlayer_Century(currentbatsman) || isPlayer_HalfCentury(runner) || isPlayer_HalfCentury(currentbatsman))
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }
    #endregion
    #endregion

    #region Serialise & Deseriuse

    public void Serialise()
    {
        // The full game state is written only outside the tutorial. For non-manual fielding the
        // active field index is copied first so it is saved too, and the app version is stored
        // under the match key plus "_versionnumber".
        if (!TutorialManager.instance.isFTUEActive)
        {
            UnityEngine.Debug.Log("<color=green>Serializing Data</color>");
            if (Match.mmd.selectedFieldingType != "manual") Match.mmd.currentFeildArrangement = FieldManager.fm.activeIndex;

            RSManager.Serialize(MatchMakingData, SaveMode.currentMatchKey, eSaveTarget.PERSISTENT_DATA_PATH);
            string versionKey = SaveMode.currentMatchKey + "_versionnumber";
            PlayerPrefs.SetString(versionKey, Application.version);

            // The saved match key is also registered with whichever live-series mode is active.
            if (LiveSeriesData.instance.isUserPlayingLiveEventMode)
            {
                LiveSeriesData.instance.addKeyInSavedMatchesPref(SaveMode.currentMatchKey);
            }

            if (SplLiveSeriesData.instance.isUserPlayingSplLiveMode)
            {
                SplLiveSeriesData.instance.addKeyInSavedMatchesPref(SaveMode.currentMatchKey);
            }
        }

        Debug.Log("mode in saviing " + Match.mmd.gameMode.mode);

        //One Day Match
        if (Match.mmd.gameMode.mode == Mode.FULLGAME)
        {
            // In the first innings of a one-day game the overs string and "first" are saved; in
            // the second innings the target and "second" are saved instead.
            if (Match.mmd.currentInnings.isFirstInnings)
            {
                SaveMode.instance.setMatchData(
                Match.mmd.currentInnings.battingTeam.teamName,
                Match.mmd.currentInnings.bowlingTeam.teamName,
                Match.mmd.currentInnings.overManager.totalRuns.ToString(),
                Match.mmd.currentInnings.wicketsFallen.ToString(),
                Match.mmd.currentInnings.overManager.oversStatusString(),
                "first",
                SaveMode.currentMatchKey
                );
            }
            else if (!Match.mmd.currentInnings.isFirstInnings)
            {
                SaveMode.instance.setMatchData(
                Match.mmd.currentInnings.battingTeam.teamName,
                Match.mmd.currentInnings.bowlingTeam.teamName,
                Match.mmd.currentInnings.overManager.totalRuns.ToString(),
                Match.mmd.currentInnings.wicketsFallen.ToString(),
                Match.mmd.target.ToString(),
                "second",
                SaveMode.currentMatchKey
                );
            }
        }
        //Chase Match
        else if (Match.mmd.gameMode.mode == Mode.CHASETARGET)
        {
            // Chase games are always saved as a second innings against the target.
            SaveMode.instance.setMatchData(Match.mmd.currentInnings.battingTeam.teamName,
            Match.mmd.currentInnings.bowlingTeam.teamName,
            Match.mmd.currentInnings.overManager.totalRuns.ToString(),
            Match.mmd.currentInnings.wicketsFallen.ToString(),
            Match.mmd.target.ToString(),
            "second",
            SaveMode.currentMatchKey);
        }
        //Test Match
        else if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            UnityEngine.Debug.Log("TestMatch");
            // Each Test innings index saves that innings' runs and wickets, both teams' totals
            // across all innings, and the index as a string. Only index 1 passes a real declared
            // flag and the first innings' wicket count; the others pass "no" and "0". An index
            // above 3 writes no summary.
            if (Match.mmd.currentInnings.inningIndex == 0)
            {
                string declared = "no";
                string firstandfourthinnings = "0";
                SaveMode.instance.setTestMatchData(Match.mmd.currentInnings.battingTeam.teamName,
                    Match.mmd.currentInnings.bowlingTeam.teamName,
                    Match.mmd.allInnings[0].overManager.totalRuns.ToString(),
                    Match.mmd.currentInnings.battingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.currentInnings.bowlingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.allInnings[0].wicketsFallen.ToString(),
                    declared,
                    firstandfourthinnings,
                    "0",
                    SaveMode.currentMatchKey);
            }
            else if (Match.mmd.currentInnings.inningIndex == 1)
            {
                string declared = string.Empty;
                if (Match.mmd.allInnings[0].declaredInnings)
                {
                    declared = "yes";
                }
                else
                {
                    declared = "no";
                }
                string firstandfourthinnings = "1";
                SaveMode.instance.setTestMatchData(Match.mmd.currentInnings.battingTeam.teamName,
                    Match.mmd.currentInnings.bowlingTeam.teamName,
                    Match.mmd.allInnings[1].overManager.totalRuns.ToString(),
                    Match.mmd.currentInnings.battingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.currentInnings.bowlingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.allInnings[1].wicketsFallen.ToString(),
                    declared,
                    firstandfourthinnings,
                    Match.mmd.allInnings[0].wicketsFallen.ToString(),
                    SaveMode.currentMatchKey);
            }
            else if (Match.mmd.currentInnings.inningIndex == 2)
            {
                string declared = "no";
                string firstandfourthinnings = "2";
                SaveMode.instance.setTestMatchData(Match.mmd.currentInnings.battingTeam.teamName,
                    Match.mmd.currentInnings.bowlingTeam.teamName,
                    Match.mmd.allInnings[2].overManager.totalRuns.ToString(),
                    Match.mmd.currentInnings.battingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.currentInnings.bowlingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.allInnings[2].wicketsFallen.ToString(),
                    declared,
                    firstandfourthinnings,
                    "0",
                    SaveMode.currentMatchKey);
            }
            else if (Match.mmd.currentInnings.inningIndex == 3)
            {
                string declared = "no";
                string firstandfourthinnings = "3";
                SaveMode.instance.setTestMatchData(Match.mmd.currentInnings.battingTeam.teamName,
                    Match.mmd.currentInnings.bowlingTeam.teamName,
                    Match.mmd.allInnings[3].overManager.totalRuns.ToString(),
                    Match.mmd.currentInnings.battingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.currentInnings.bowlingTeam.getTotalRunsScoredInAllInnings().ToString(),
                    Match.mmd.allInnings[3].wicketsFallen.ToString(),
                    declared,
                    firstandfourthinnings,
                    "0",
                    SaveMode.currentMatchKey);
            }
        }
    }

    public void Deserialise()
    {
        // Restores only when the user is in save mode. The saved state is read back from the
        // current match key, and then the beginning camera is turned off.
        if (SaveMode.instance.isUserPlayingSaveMode)
        {
            UnityEngine.Debug.Log("<color=green>Deserializing Data</color>");
            RSManager.Deserialize<GameObject>(SaveMode.currentMatchKey, null);
            //Deserialise all needed objects here
            BeginningCamera.SetActive(false);
        }
    }

    public bool noSpecialCases()
    {
        return false;
    }
    #endregion

    public bool checkIfMatchSummary(Innings endInnings)
    {
        // The first innings of a full game never ends the match, even at 10 wickets.
        if (Match.mmd.gameMode.mode == Mode.FULLGAME && endInnings.inningIndex == 0)
        {
            return false;
        }

        switch (Match.mmd.gameMode.mode)
        {
            // In chase and full games the match ends when the target is reached, at 10 wickets,
            // when the overs run out, or at the tutorial stop of over 1, ball 3.
            case (Mode.CHASETARGET):
                if (endInnings.overManager.totalRuns >= Match.mmd.target || endInnings.wicketsFallen >= 10 || endInnings.overManager.overs.Count > Match.mmd.noOfOvers)
                {
                    return true;
                }
                else if (Prefences.p.IsFTUE && endInnings.overManager.currentOver.overNo == 1 && endInnings.overManager.currentOver.balls.Count == 3)
                {
                    return true;
                }
                break;

            case (Mode.FULLGAME):
                if (endInnings.overManager.totalRuns >= Match.mmd.target || endInnings.wicketsFallen >= 10 || endInnings.overManager.overs.Count > Match.mmd.noOfOvers)
                {
                    return true;
                }
                else if (Prefences.p.IsFTUE && endInnings.overManager.currentOver.overNo == 1 && endInnings.overManager.currentOver.balls.Count == 3)
                {
                    return true;
                }
                break;

            case (Mode.TEST):
                Debug.Log("checkIfMatchSummary for TEST");
                // Test matches end first of all when DaySystem reports day 5 or day 6 as over.
                if (DaySystem.isDayOver(5) || DaySystem.isDayOver(6))
                {
                    Debug.Log("checkIfMatchSummary TRUE: via DayOver");
                    return true;
                }
                // The first two Test innings never end the match.
                if (endInnings.inningIndex <= 1)
                {
                    return false;
                }
                else if (endInnings.inningIndex == 2)
                {
                    // Innings index 2 ends the match only if the batting side is all out and still
                    // behind on aggregate. For example, 150 + 200 = 350 all out against 400 ends
                    // it.
                    if (endInnings.wicketsFallen >= 10
                        && endInnings.battingTeam.getTotalRunsScoredInAllInnings() < endInnings.bowlingTeam.getTotalRunsScoredInAllInnings())
                    {
                        return true;
                    }
                    return false;
                }
                else if (endInnings.inningIndex == 3)
                {
                    // Innings index 3 ends at 10 wickets or when the batting side's aggregate
                    // passes the other side's. For example, 320 against 300 + 150 = 450 ends once
                    // the fourth innings passes 130.
                    if (endInnings.wicketsFallen >= 10 || endInnings.battingTeam.getTotalRunsScoredInAllInnings() > endInnings.bowlingTeam.getTotalRunsScoredInAllInnings())
                    {
                        return true;
                    }
                }
                break;
        }

        return false;
    }

    public bool checkIfInningOrMatchSummary()
    {
        // Returns true when either the match or the current innings ends on this ball.
        if (checkIfMatchSummary(Match.mmd.currentInnings))
        {
            return true;
        }
        else if (checkInningComplete(Match.mmd.currentInnings))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /******************************Wait For Balls******************************/

    //Goes Umpire to position.
    public void goToPosition()
    {
        // Latched so that repeated calls while the ball is in play start the movement only once,
        // until StopUmpireCoroutine clears the latch.
        if (!runOnlyOnceTime)
        {
            animator.ResetTrigger(AnHash.Ump_Idle);

            pLerpFactor = 0f; qLerpFactor = 0f; rev_pLerpFactor = 0f; rev_qLerpFactor = 0f;
            runOnlyOnceTime = true;
            isUmpireRunning = false;

            // A ball heading to positive x sends the umpire to the left runner-side spot facing
            // -30 degrees on the y axis; anything else goes right, facing +30.
            float fLerpLR = ballInfoHolder.ballPath.targetPosition.x > 0 ? 1 : -1;

            if (fLerpLR > 0)
            {
                moveLeftSideNew = true;

                startPos = transform.position;
                endPos = StdPositions.s.umpPosLeft_RunnerSide.position;
                reqRotation = Quaternion.Euler(0, -30, 0);
            }
            else
            {
                moveLeftSideNew = false;
                startPos = transform.position;
                endPos = StdPositions.s.umpPosRight_RunnerSide.position;
                reqRotation = Quaternion.Euler(0, 30, 0);
            }

            // Without a closest fielder this block is skipped. The lerp factors then stay at zero,
            // while inTime, animNo and revAnimNo keep their earlier values.
            if (FieldManager.fm.closestP != null)
            {
                timeToReachInterceptionPoint = FieldManager.fm.closestP.interceptionPointInfo.ballReachingTime;
                throwPoint = StdPositions.s.demoPositionForKeeper.position;
                ballPositionAtThrow = FieldManager.fm.closestP.interceptionPointInfo.position;

                ballDistance = Vector3.Distance(ballPositionAtThrow, throwPoint);
                // The return time comes from a curve evaluated on the throw distance, from the
                // interception point to the keeper's demo position.
                ballReturnTime = BallInformationHolder.ballInfo.timeReqVsDistanceOfThrow.Evaluate(ballDistance);

                Debug.Log(timeToReachInterceptionPoint + ballReturnTime);

                // If reaching the ball plus throwing it back takes under 3.5 seconds, the umpire
                // runs. For example, 1.8 + 1.2 = 3.0 gives a 1.35-second run with animations 3 and
                // 4; 2.5 + 1.5 = 4.0 gives a 2.65-second walk with animations 0 and 2.
                if (timeToReachInterceptionPoint + ballReturnTime < 3.5f)
                {
                    inTime = 1.35f;
                    pLerpFactor = 0.1f; qLerpFactor = 0.4f; rev_pLerpFactor = 0.15f; rev_qLerpFactor = 0.7f;
                    isUmpireRunning = true;
                    animNo = 3;
                    revAnimNo = 4;
                }
                else
                {
                    //normanl Walk
                    inTime = 2.65f;
                    pLerpFactor = 0.2f; qLerpFactor = 0.2f; rev_pLerpFactor = 8.2f; rev_qLerpFactor = 0.8f;
                    isUmpireRunning = false;
                    animNo = 0;
                    revAnimNo = 2;
                }
            }

            // The outward move ends by calling lookAtTarget with endPos, which starts the second
            // leg; both routines are tied to this game object.
            _goToPosition_instance = Timing.RunCoroutine(_goToPosition(startPos, endPos, inTime, lookAtTarget, endPos, reqRotation).CancelWith(gameObject));
        }
    }

    /// <summary>
    /// Look at target.
    /// </summary>
    /// <param name="onFinishLookAt">On finish look at.</param>
    void lookAtTarget(Vector3 onFinishLookAt)
    {
        // The second leg turns to 90 degrees (left) or -90 degrees (right) and heads for the end
        // spot on the same side as the first leg.
        Quaternion reqRotation;
        Vector3 endPos;
        if (moveLeftSideNew)
        {
            reqRotation = Quaternion.Euler(0, 90, 0);
            endPos = StdPositions.s.endumpPosLeft_RunnerSide.position;
        }
        else
        {
            reqRotation = Quaternion.Euler(0, -90, 0);
            endPos = StdPositions.s.endumpPosRight_RunnerSide.position;
        }
        _lookAtTargetRoutine_instance = Timing.RunCoroutine(_lookAtTargetRoutine(onFinishLookAt, endPos, reqRotation).CancelWith(gameObject));
    }

    /// <summary>
    /// Turns toward reqRotation with a factor that grows with elapsed time, starts moving once
    /// nearly facing the target, and stops after a fixed time, firing Ump_Alert.
    /// </summary>
    IEnumerator<float> _lookAtTargetRoutine(Vector3 onFinishLookAt, Vector3 endPos, Quaternion reqRotation)
    {
        float time = 0f;
        float time1 = 0f;
        animator.SetFloat(AnHash.Ump_movement, revAnimNo);

        while (true)
        {
            // The routine ends early once the innings is back in "beginState_0", so it never moves
            // the umpire after the reset.
            if ("beginState_0" == Match.mmd.currentInnings.inningStates)
            {
                break;
            }
            else
            {
                // time is 0 on the first frame, so the turn starts on the next frame and speeds up
                // as time * rev_qLerpFactor grows.
                transform.rotation = Quaternion.Lerp(transform.rotation, reqRotation, time * rev_qLerpFactor);

                if (Quaternion.Angle(transform.rotation, reqRotation) < 75)
                {
                    animator.SetFloat(AnHash.Ump_movement, revAnimNo);
                }

                // Moves only once the umpire is within 15 degrees of the target. Each frame it
                // lerps from the current position by time1 / (2.5 + factor): a walk uses 8.2,
                // giving a divisor of 10.7, and a run uses 0.1, giving 2.6, so the runner closes
                // in faster.
                if (Quaternion.Angle(transform.rotation, reqRotation) < 15)
                {
                    time1 += Time.deltaTime;
                    if (!isUmpireRunning)
                    {
                        transform.position = Vector3.Lerp(transform.position, endPos, time1 / (2.5f + rev_pLerpFactor));
                    }
                    else
                    {
                        transform.position = Vector3.Lerp(transform.position, endPos, time1 / (2.5f + pLerpFactor));
                    }
                }
            }

            yield return Timing.WaitForOneFrame;

            // time grows only after each yield. The routine stops after 0.75 s when running or 1.0
            // s when walking, so the umpire may not reach endPos.
            time += Time.deltaTime;
            if (isUmpireRunning)
            {
                if (time > 0.75f)
                {
                    animator.SetTrigger(AnHash.Ump_Alert);
                    break;
                }
            }
            else
            {
                if (time > 1.0f)
                {
                    animator.SetTrigger(AnHash.Ump_Alert);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Look at the target routine ended.
    /// </summary>
    /// <param name="onFinishLookAt">On finish look at.</param>
    void lookAtTargetRoutineEnded(Vector3 onFinishLookAt)
    {
        transform.LookAt(onFinishLookAt);
    }

    IEnumerator<float> _goToPosition(Vector3 fromPosition, Vector3 toPosition, float inTime, System.Action<Vector3> onComplete, Vector3 onCompleteParams, Quaternion rotation)
    {
        float elapsedTime = 0f;
        // Sets the movement blend value and triggers Ump_move, then waits 0.1 s before moving.
        animator.SetFloat(AnHash.Ump_movement, animNo);
        animator.SetTrigger(AnHash.Ump_move);
        yield return Timing.WaitForSeconds(0.1f);
        while (true)
        {
            // Leaves without calling onComplete if the innings has already gone back to its begin
            // state.
            if ("beginState_0" == Match.mmd.currentInnings.inningStates)
            {
                break;
            }
            else
            {
                elapsedTime += Time.deltaTime;
                if (elapsedTime < inTime)
                {
                    // The rotation uses a fixed factor on every frame, so it eases in toward the
                    // target. The position goes from the fixed start by elapsedTime / (inTime +
                    // pLerpFactor), which reaches about 0.93 of the way at inTime (1.35 / 1.45 or
                    // 2.65 / 2.85) before onComplete runs.
                    transform.rotation = Quaternion.Lerp(transform.rotation, rotation, qLerpFactor);
                    transform.position = Vector3.Lerp(fromPosition, toPosition, elapsedTime / (inTime + pLerpFactor));
                    yield return Timing.WaitForOneFrame;
                }
                else
                {
                    if (onComplete != null)
                        onComplete(onCompleteParams);

                    break;
                }
            }
        }
        yield return Timing.WaitForOneFrame;
    }

    public void UmpireWaitBowler(float value)
    {
        // Fires once per ball. A negative value picks the LSB waiting trigger, and zero or a
        // positive value picks RSB, after the AI-bowling flag has been copied to the animator.
        if (!atOnce)
        {
            atOnce = true;
            animator.SetBool(AnHash.AI_Bowling, Match.mmd.currentInnings.isAIBowling);
            if (value < 0f)
            {
                animator.SetTrigger(AnHash.Ump_WaitLSB);
            }
            else
            {
                animator.SetTrigger(AnHash.Ump_WaitRSB);
            }
        }
    }

    /// <summary>
    /// Latch that makes StopUmpireCoroutine do its work once; UmpireUpdate clears it just before
    /// calling.
    /// </summary>
    public bool onlyCallOnce = false;
    int count = 0;

    public void StopUmpireCoroutine()
    {
        // Repeat calls while latched only reset count and return.
        if (onlyCallOnce)
        {
            count = 0;
            return;
        }
        else
        {
            onlyCallOnce = true;
            count++;
            // Kills both movement routines by handle and reopens the per-ball latches of
            // goToPosition and UmpireWaitBowler.
            Timing.KillCoroutines(_goToPosition_instance);
            Timing.KillCoroutines(_lookAtTargetRoutine_instance);
            runOnlyOnceTime = false;
            atOnce = false;
            // Pending triggers are reset so a stale move, alert or waiting trigger cannot fire
            // after the reset; only Ump_Idle is left set.
            animator.ResetTrigger(AnHash.Ump_move);
            animator.ResetTrigger(AnHash.Ump_Alert);
            animator.ResetTrigger(AnHash.makeUmpireIdle);
            animator.ResetTrigger(AnHash.Ump_WaitLSB);
            animator.ResetTrigger(AnHash.Ump_WaitRSB);
            animator.SetTrigger(AnHash.Ump_Idle);

            // Puts the umpire back at his standing spot with identity rotation and clears any
            // offset on the animator's child object.
            transform.position = StdPositions.s.umpirePosition.position;
            transform.rotation = Quaternion.identity;
            ressetUmpireAnimGOPos();
        }
    }

    public void ressetUmpireAnimGOPos()
    {
        // Zeroes the animated object's local position and sets its world rotation to identity, so
        // the model lines up with the umpire root again.
        animator.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        animator.gameObject.transform.rotation = Quaternion.identity;
    }

    public void makeUmpireIdleOrReady()
    {
        animator.SetTrigger(AnHash.Ump_Idle);
    }

    public void ResetUmpireWaitingTrigger()
    {
        // Clears both waiting triggers so neither fires when it is not wanted.
        animator.ResetTrigger(AnHash.Ump_WaitLSB);
        animator.ResetTrigger(AnHash.Ump_WaitRSB);
    }
}
