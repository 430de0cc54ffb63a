/*
 * Runs one innings of a cricket match. It holds the batting and bowling teams, the innings'
 * OverManagement and a string state machine that drives each delivery. UpdateInning is called
 * every frame and branches on inningStates. The changeState_* methods move the state from begin to
 * bowler waiting, bowler running, ball delivered or ball hit, umpire and back to begin, and
 * assigning inningStates runs entry actions on the scene singletons. In the begin state the code
 * queues cutscenes and returns early until their hasShownCutScene flags are set, then positions
 * the players. Simulate plays whole overs without animation using outcomes from SimulatorBrain.
 */
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;
using System;

/// <summary>
/// At any given instance, only one inning will be active
/// </summary>
 
[System.Serializable]
[RuntimeSerializable(null, true, false)]
public class Innings{
	/// <summary>
	/// Set to the innings being played when startInnings runs, so other scripts can reach it
	/// without going through Match.
	/// </summary>
	public static Innings instance;
    /// <summary>
    /// Stays -1 until reInitialiseInning or setUpInning sets it. It indexes
    /// OverManagement.instances, and values 0 to 3 choose which team innings slots this object
    /// fills.
    /// </summary>
    public int inningIndex = -1;
    /// <summary>
    /// Only index 0 counts as the first innings, so the default of -1 reads as false.
    /// </summary>
    public bool isFirstInnings {
        get { return inningIndex == 0; }
    }

    public Team battingTeam;
	public Team bowlingTeam;
    public bool isComplete;
	public bool isStarted;
    public bool declaredInnings;     
	/// <summary>
	/// Set by startInnings on a fresh start. Cleared in the begin state only once the team walk-in
	/// cutscene has been shown, which moves UpdateInning from the opening-cutscene branch to the
	/// per-ball branch.
	/// </summary>
	public bool inningsJustStarted;
    public int wicketsFallen;
    /// <summary>
    /// Set in the begin state entry actions when the main camera is the gameplay camera.
    /// Update_bowlerWaiting reads it to decide whether to show a mid-over stats cutscene.
    /// </summary>
    public bool ballEndedAtGameplayCam;


    /// <summary>
    /// Replaced by OverManagement.instances[inningIndex] in both reInitialiseInning and
    /// startInnings.
    /// </summary>
    public OverManagement overManager = OverManagement.overManager1 ;
    /// <summary>
    /// Set by changeState_Umpire_BeginState after every ball, but only used when an over has no
    /// balls yet. The striker and runner therefore swap ends once, at the start of the next over.
    /// </summary>
    bool switchPlayer;

     
    /// <summary>
    /// Backing field for inningStates. Writing it directly skips the reset of deltaStateTime and
    /// the entry actions in the setter.
    /// </summary>
    public string _inningState;
    public string inningStates
    {
        get{return _inningState;}
        // Every assignment restarts InningStates.deltaStateTime at 0, even when the new state
        // equals the old one. Only four states have entry actions here.
        set {
            _inningState = value;
            InningStates.deltaStateTime = 0;
            
            // When the ball is delivered, slip fielders get ready, the other fielders go idle and
            // the bowling controls and field radar are hidden.
            if(_inningState == "balldelivered_3")
            {
                FieldManager.fm.makeSlipFielderReady();
                FieldManager.fm.makeNormalFielderIdle();
                BowlingUser.bUI.hideControls();
                FieldView.instance.hideFieldRadar();
            }
            
            if (value == "bowlerRuning_2"){
                // Once the bowler starts running, the fielders play their ready animation and the
                // timing marker switches to its running phase.
                FieldManager.fm.normalFielderReadyAnimation();

                TimingMarker.tm.bowlerRunningState();
                InningSummary.instance.showVideoAdOnInningEnd = true;
            }

            if(value == "Umpire_8"){
                TimingMarker.tm.UmpireState();
            }
           
            
            // Begin-state entry: only the striker's collider stays enabled. The runner's collider
            // and those of the whole bowling roster are turned off before the next ball.
            if(value == "beginState_0"){
                Umpire.ump.ressetUmpireAnimGOPos();
                BatsmanInputProcessor.bip.showAllRunBtn();
                Match.mmd.currentInnings.battingTeam.currentBatsman.playerCollider.enabled = true;
                Match.mmd.currentInnings.battingTeam.runner.playerCollider.enabled = false;
                
                
                 
                foreach(Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
                {
                    player.playerCollider.enabled = false;
                }
                BallInformationHolder.ballInfo.isBallHitOnBatsmanBody = false;
                TimingMarker.tm.beginState();
                CommentryAudio.ca.beginStateStarted(this);
                CrowdSoundModulator.csm.SetEnthusiasmTo(0.13f, 0.2f);
                // The umpire's ready-animation request is cleared only while its animator object
                // is active.
                if(Umpire.ump.animator.gameObject.activeSelf)
                {
                    if(Umpire.ump.isReadyAnimRequire)
                    {
                        Umpire.ump.isReadyAnimRequire = false;
                    }
                }

                 
             
                GameHUD.instance.setHUDScore();
                WicketCollider.wcl.resetWickets();
                FieldManager.fm.justEnteredBallBallHitTravelling = false;

                string currentOverletter = "";
                // Compares the current main camera's transform with the gameplay camera to record
                // where the last ball ended.
                if(CamManager.cm.currentMainCamera.transform == CamManager.cm.gamePlayCam)
                {
                    ballEndedAtGameplayCam = true;
                }
                PlayerGOholder.pp.setAnimatorSpeed1();
              
               
                GameHUD.instance.showPopUps(currentOverletter);
                GameHUD.instance.matchEntryMsg();
            }
            
        }
    }
    
    
    
    public bool isFirstTime = true;

    private static  Dictionary<string,int> wm;

    
	/// <summary>
	/// Both AI flags are derived in reInitialiseInning by comparing each team with
	/// Match.mmd.opponentTeam.
	/// </summary>
	public bool isAIBatting;
	public bool isAIBowling;
    public bool overRideFOWRateForTestingToZero;
    public bool isResume = false;
	
//  Methods
    //Constructors
    public Innings (){
		
	}
	
	/// <summary>
	/// Delegates to reInitialiseInning, so Match.mmd and the OverManagement instances must already
	/// exist.
	/// </summary>
	public Innings (Team battingTeam, Team bowlingTeam,int inningIndex){
		reInitialiseInning(battingTeam,bowlingTeam, inningIndex);
	}
    /// <summary>
    /// Makes sure DaySystem.isSessionOver is consulted only once per pass through the begin state.
    /// It is reset when the begin state hands over to bowler waiting.
    /// </summary>
    private bool sessionOverChecked = false;
    /// <summary>
    /// Resets the start and complete flags and any pending test simulation. It then registers this
    /// object in the teams' innings slots: indexes 0 and 1 fill the first slots, 2 and 3 fill the
    /// second. For example, index 2, the third innings of a Test, becomes battingInnings2 of the
    /// batting team and bowlingInnings2 of the bowling team.
    /// </summary>
    public void reInitialiseInning(Team battingTeam, Team bowlingTeam,int inningIndex){
		this.battingTeam = battingTeam;
		this.bowlingTeam = bowlingTeam;
        this.inningIndex = inningIndex;
		this.isStarted = false;
        isComplete = false;
        testSimulate = false;
		isAIBatting = (battingTeam == Match.mmd.opponentTeam) ;
		isAIBowling = (bowlingTeam == Match.mmd.opponentTeam) ;

        switch (inningIndex)
        {
            case 0 : case 1:
                battingTeam.battingInnings1 = this;
                bowlingTeam.bowlingInnings1 = this;
                break;
            case 2 : case 3:
                battingTeam.battingInnings2 = this;
                bowlingTeam.bowlingInnings2 = this;
                break;
        }


        // inningIndex must be a valid index into OverManagement.instances, or this lookup fails.
        overManager = OverManagement.instances[inningIndex];


	}

    /// <summary>
    /// When true, the next begin-state frame runs Simulate for Match.mmd.oversToSimulate instead of
    /// the normal per-ball flow. It is cleared when used.
    /// </summary>
    public bool testSimulate;


    
    
    public void swapBattingBowlingTeam(){
    }

    /// <summary>
    /// Turns the requested overs into run, ball and wicket targets, using curves keyed on the
    /// match's number of overs. SimulatorBrain then picks one outcome per ball. For example, a run
    /// rate of 4.5 and a fall-of-wicket rate of 0.3 over 10 overs give 45 runs, 60 balls and 3
    /// wickets, because the int casts truncate.
    /// </summary>
    public void Simulate(int overs)
    {
        Debug.Log("Innings : Simulate(" + overs + ")");
        float runRate;
        float fowRate = simulation.SimulationTargets.fowRateWRTDayOvers.getValue(Match.mmd.noOfOvers);
        // When the AI bats, the run rate comes from the bowling curve, meaning the rate conceded
        // by the user's bowlers; otherwise the batting curve is used.
        if (isAIBatting)
        {
            runRate = simulation.SimulationTargets.runRateBowlingWRTDayOvers.getValue(Match.mmd.noOfOvers);
        }
        else
        {
            runRate = simulation.SimulationTargets.runRateBattingWRTDayOvers.getValue(Match.mmd.noOfOvers);
        }

        int runsToSimulate = (int)(runRate * overs);
        int ballsToSimulate = overs * 6;
        int wicketsToSimulate = (int)(overs * fowRate);
        Debug.Log("trySimulatingTheseManyRuns: " + runsToSimulate + " , noOfBallsToSimulate: " + ballsToSimulate);
        simulation.SimulatorBrain.Set(runsToSimulate, ballsToSimulate, wicketsToSimulate);

        // With tillDayEnd set, the ball count no longer ends the loop. It then stops only through
        // the summary or end-of-day breaks below.
        for (int ballNo = 0; ballNo < ballsToSimulate || Match.mmd.tillDayEnd; ballNo++)
        {
            BallChar ball = overManager.getNewBall();
            // Every simulated delivery gets the same fixed spin characteristics, because only its
            // outcome matters here.
            ball.setBallChar(new Vector3(0, 0, 0), new Vector3(0, 0, 10), BallType.SPIN, 0, 25);

            // Same start-of-over end swap as the begin state uses in live play.
            if (overManager.currentOver.balls.Count == 0 && switchPlayer)
            {
                switchPlayer = false;
                swapBatsmanRunnerSides();
            }

            // Replaces any dismissed striker or runner with the next available batsman before the
            // ball is bowled.
            if (battingTeam.runner.isOut || battingTeam.currentBatsman.isOut)
            {
                if (battingTeam.currentBatsman.isOut)
                {
                    battingTeam.dismissedPlayer = battingTeam.currentBatsman;
                    battingTeam.currentBatsman.playerRole = "unAssigned";
                    battingTeam.assignBatsmanRole(battingTeam.getNextAvailableBatsman());
                }
                if (battingTeam.runner.isOut)
                {
                    battingTeam.dismissedPlayer = battingTeam.runner;
                    battingTeam.runner.playerRole = "unAssigned";
                    battingTeam.assignRunnerRole(battingTeam.getNextAvailableBatsman());
                }
            }

            // A fresh over without a bowler gets the next one from the bowling team.
            if (overManager.currentOver.balls.Count == 0 && overManager.currentOver.bowledBy == null)
            {
                bowlingTeam.changeToNextBowler(overManager.currentOver);
            }

            // Outcomes 0 to 3 are run counts, 4 and 6 are boundaries and -1 is a wicket. Any other
            // value leaves the ball unchanged, and it is still recorded.
            int outcome = simulation.SimulatorBrain.pickNext();
            Debug.Log("BALL: " + outcome);
            switch (outcome)
            {
                case 0: case 1: case 2: case 3:
                    ball.runScore = outcome;
                    break;
                case 4:
                    // Boundaries are encoded in the ball's bounce state plus reachedBoundary
                    // rather than in runScore. Two bounces marks a four; no bounce marks a six.
                    ball.numberOfTimesBounced = 2;
                    ball.hasBounced = true;
                    ball.reachedBoundary = true;
                    break;
                case 6:
                    ball.numberOfTimesBounced = 0;
                    ball.hasBounced = false;
                    ball.reachedBoundary = true;
                    break;
                case -1:
                    battingTeam.currentBatsman.setOut(ball);
                    ball.isWicket = true;
                    // Random.Range with int bounds excludes the maximum, so this is a 50/50 choice
                    // between catch and run out.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        ball.outType = OUT_TYPE.CATCH;
                    }
                    else
                    {
                        ball.outType = OUT_TYPE.RUNOUT;
                    }
                    // Range(1, 7) yields 1 to 6, so position 0 is never credited and the
                    // arrangement needs at least seven positions.
                    ball.fieldedBy = FieldManager.fm.currentArrangement.fieldPositions[UnityEngine.Random.Range(1, 7)].player;
                    ball.fieldedAt = ball.fieldedBy.transform.position;
                    battingTeam.currentBatsman.setOut(ball);
                    break;
            }

            // The over is updated first, then the batsman's stats, then the bowler's stats, which
            // uses the over manager.
            overManager.UpdateBall(ball, true);
            battingTeam.updateBatsman(ball);
            bowlingTeam.updateBowler(ball, overManager);

            // Outside multiplayer, and while no summary is due, the match is saved on the last
            // planned ball or when a Test day ends. For example, with 60 balls, ballNo 59 gives 59
            // + 1 >= 60.
            if (!Umpire.ump.checkIfInningOrMatchSummary() && Match.mmd.gameMode != GameMode.multiplayer)
            {
                bool dayOver = Match.mmd.gameMode.mode == Mode.TEST && DaySystem.isDayOver();
                bool lastBall = ballNo + 1 >= ballsToSimulate && !Match.mmd.tillDayEnd;
                if (dayOver || lastBall)
                {
                    Debug.Log("serialising in autopaly ");
                    Umpire.ump.Serialise();
                }
            }
            else
            {
                // This branch also runs in multiplayer, and in both cases it suppresses the
                // end-of-innings video ad.
                InningSummary.instance.showVideoAdOnInningEnd = false;
            }

            // Shows any innings or match summary that is due; the check that follows then ends the
            // loop.
            Umpire.ump.UmpireMatchSummaryOrInningSummaryChecksAndShow();

            if (Umpire.ump.checkIfInningOrMatchSummary())
            {
                Debug.Log("Simulatioin Ended by BREAKING checkIfInningOrMatchSummary() ");
                break;
            }
            if (Match.mmd.gameMode.mode == Mode.TEST && DaySystem.isDayOver())
            {
                Debug.Log("Simulatioin Ended by BREAKING  DaySystem. isDayOver() ");
                break;
            }
        }

        // Leaves the innings in the begin state via the umpire transition, which also arms the end
        // swap for the next over.
        changeState_Umpire_BeginState();
        Debug.Log("Simulatioin Ended");
    }

    /// <summary>
    /// Used when an innings is declared. It hides the batting and bowling input, stops the batsman
    /// and runner mid-run, restores their animator speed to 1 and releases the ball as a free
    /// rigidbody.
    /// </summary>
    public void resetUIForDeclare()
    {
        BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();
        BowlingUser.bUI.resetBowlingUIForDeclare();
        FieldView.instance.hideFieldRadar();
        CutSceneManager.csm.resetCutScenesAndManager(true);

        Player player = battingTeam.currentBatsman;
        player.cancelGoToPosition();
        player.animator.speed = 1f;
        player = battingTeam.runner;
        player.cancelGoToPosition();
        player.animator.speed = 1f;

        PowerMeter.pm.hide();
        InGameIAPElements.instance.showBattingPanel = false;
        BatsmanMoveControlPannel.bmc.hideStrafeControls();
        BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody();
        WicketKeeperManager.wkm.resetVariables();
    }
    
    

    public void setUpInning(){
    }

    /// <summary>
    /// Sets this innings' index and the match target from the previous innings. In a full game the
    /// target is the previous total plus one; for example, 180 gives 181. In a Test, after the
    /// first innings only the target is set. After the second, the index becomes 2 and both teams
    /// move their players to third-innings data. After the third, the target is the team's total
    /// over all innings plus one, so 250 + 200 gives 451.
    /// </summary>
    public void setUpInning(Innings previousInning)
    {
        Debug.Log("Innings:setUpInning() called for inningindex " + inningIndex + " previous inning index :" + previousInning.inningIndex);
        if (Match.mmd.gameMode.mode == Mode.CHASETARGET)
        {
            Debug.Log("THIS MODE SHOULD NOT REACH THIS CODE :: CHASETARGET");
        }
        else if (Match.mmd.gameMode.mode == Mode.FULLGAME)
        {
            this.inningIndex = previousInning.inningIndex + 1;
            Match.mmd.target = previousInning.overManager.totalRuns + 1;
        }
        else if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            if (previousInning.inningIndex == 0)
            {
                Match.mmd.target = previousInning.overManager.totalRuns + 1;
            }

            if (previousInning.inningIndex == 1)
            {
                this.inningIndex = previousInning.inningIndex + 1;
               Match match = Match.mmd;

                
                match.yourTeam.shiftTo3rdInningDataAllPlayers();
                match.opponentTeam.shiftTo3rdInningDataAllPlayers();
            }

            if (previousInning.inningIndex == 2)
            {
                this.inningIndex = previousInning.inningIndex + 1;
                Match.mmd.target = previousInning.battingTeam.getTotalRunsScoredInAllInnings() + 1;
            }
        }


    }
    
    /// <summary>
    /// Makes sure beginBowlingUI runs only once per bowler-waiting phase.
    /// changeState_beginState_bowlerWaiting clears it.
    /// </summary>
    public bool executedStartBowling;


    /// <summary>
    /// Publishes this as the static instance and resets the umpire flags. A fresh start resets the
    /// over manager, assigns default roles and places the players. A resume instead restores each
    /// player's playerRole from the stored _playerRole.
    /// </summary>
    public void startInnings(bool isResume)
    {
        this.isResume = true;
        StadiumBanners.instance.assignMat(1);
        instance = this;
        Umpire.ump.resetUmpireBools();

        if (!isResume)
        {
            this.isStarted = true;
            inningsJustStarted = true;

            // Fetched again here because setUpInning can change inningIndex after
            // reInitialiseInning already chose an over manager.
            overManager = OverManagement.instances[inningIndex];
            overManager.reset();

            battingTeam.assignDefaultBattingRoles();
            // Default bowling roles depend on the current over, so the over manager must be reset
            // first.
            bowlingTeam.assignDefaultBowlingRoles(overManager.currentOver);

            assignPositions();
        }
        else
        {
            foreach (var player in PlayerGOholder.pp.yourPlayers)
            {
                player.playerRole = player._playerRole;
            }

            foreach (var player in PlayerGOholder.pp.oppPlayers)
            {
                player.playerRole = player._playerRole;
            }
        }


        // Goes through the setter so the begin-state entry actions run for both fresh and resumed
        // innings.
        inningStates = "beginState_0";
    


        GameHUD.instance.showGameHUD();
        GameHUD.instance.setHUDScore();

        if(FirstTimeLoadingMethods.isFirstTimeLoading && ! SaveMode.instance.isUserPlayingSaveMode)
        {
            FirstTimeLoadingMethods.instance.PreloadingMethods();
        }

    }
     
    public void assignPositions(){
        // Parks the ball below and behind the pitch before the fielders are placed.
        BallInformationHolder.ballInfo.transform.position = new Vector3(0,-5,-40);
        FieldManager.fm.assignPositions();
    }
    
    

    /// <summary>
    /// Sends every group to its position with movement. moveToPositionsInstantly is the teleporting
    /// counterpart.
    /// </summary>
    public void moveToPositions(){
        PlayerGOholder.pp.resetPlayerMachines();
        FieldManager.fm.moveToFieldingPositions();
        BattingManager.bm.moveBatsmanNRunnerToPosition();
        BowlerManager.bm.moveBowlerToBowlingPosition();
        WicketKeeperManager.wkm.moveWicketKeeperToPosition();
	}

    public void moveToPositionsInstantly()
    {
        PlayerGOholder.pp.resetPlayerMachines();
        FieldManager.fm.moveToFieldingPositionsInstantly();
        BattingManager.bm.moveBatsmanToPositionInstantly();
        BowlerManager.bm.moveBowlerToBowlingPositionInstantly();
        WicketKeeperManager.wkm.moveWicketKeeperToPositionInstantly();
    }

    

    
    //****************** UPDATE METHOD ****************//
    public void UpdateInning(){
        // Called every frame. It advances deltaStateTime, which the setter zeroes on each state
        // change, then runs the current state's per-frame logic. An unknown state string does
        // nothing.
        FieldView.instance.updatePlayerPos_();
        InningStates.deltaStateTime += Time.deltaTime;



        switch (inningStates){
		
		case "beginState_0":
			// Puts the bat in the striker's hand on every begin-state frame.
			Match.mmd.currentInnings.battingTeam.currentBatsman.changeBatToHand(true);
            // A pending test simulation runs in place of the normal flow. It clears tillDayEnd and
            // returns before any cutscene logic.
            if (testSimulate)
            {
                testSimulate = false;
                    if (Umpire.ump.gameObject.activeSelf)
                    {
                        Umpire.ump.ResetUmpireWaitingTrigger();
                    }

                    Simulate(Match.mmd.oversToSimulate);
                    Match.mmd.tillDayEnd = false;
                    GameHUD.instance.setHUDScore();
                    return;
                }

            // Opening-cutscene branch. Each cutscene is guarded by its hasShownCutScene flag,
            // because this code runs every frame until the walk-in has been shown.
            if (inningsJustStarted)
            {

                if (Match.mmd.gameMode.mode == Mode.TEST)
                {
                    if (!sessionOverChecked)
                    {
                        sessionOverChecked = true;

                        
                        if (!InningDayCutScene.instance.hasShownCutScene)
                        {
                            // Session results 1, 2 and 3 select the matching day cutscene screen;
                            // any other value shows nothing.
                            switch(DaySystem.isSessionOver())
                            {
                                case 1:
                                    InningDayCutScene.instance.screenToShow = 1;
                                    CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
                                    break;
                                case 2:
                                    InningDayCutScene.instance.screenToShow = 2;
                                    CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
                                    break;
                                case 3:
                                        InningDayCutScene.instance.screenToShow = 3;
                                    CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
                                    break;
                                default:
                                    break;
                            }

                        }


                    }
                }


                if (!TeamWalkinCutScene.instance.hasShownCutScene)
                {


                    // A saved game resumed after the first innings opens with screen 4 of the
                    // innings-over cutscene.
                    if(Match.mmd.currentInnings.inningIndex > 0 && SaveMode.instance.isUserPlayingSaveMode)
                    {
                        
                        InningOverCutScene.instance.screenToShow = 4;
                        CutSceneManager.csm.addCutScene(InningOverCutScene.instance);
                    }


                        if (battingTeam == Match.mmd.yourTeam)
                    {
                        // During the tutorial, bat selection is skipped only for the very first
                        // delivery: over 1 with no balls bowled.
                        if (!TutorialManager.IsFTUEActive || (Match.mmd.currentInnings.overManager.currentOver.overNo != 1 || Match.mmd.currentInnings.overManager.currentOver.balls.Count != 0))
                        {
                            CutSceneManager.csm.addCutScene(BatSelectionCutscene.instance);
                            BatSelectionCutscene.instance.instruction.text = string.Empty;
                        }
                    }

                    // Outside the tutorial the walk-in is queued only for the first innings. In
                    // the tutorial the players are created directly and the flag is set, so a
                    // later frame takes the branch below.
                    if(!TutorialManager.IsFTUEActive)
                    {
                        if (isFirstInnings)
                        {
                            CutSceneManager.csm.addCutScene(TeamWalkinCutScene.instance);
                        }

                    }
                    else 
                    {                        
                        TeamWalkinCutScene.instance.createPlayers();   

                        
                    
                        TeamWalkinCutScene.instance.hasShownCutScene = true;
                    }
                }
                else
                {
                    // With the walk-in already shown, players are placed instantly and
                    // inningsJustStarted is cleared, so later frames use the per-ball branch.
                    TeamWalkinCutScene.instance.hasShownCutScene = true;

                    this.assignPositions();
                    this.moveToPositionsInstantly();

                    this.inningsJustStarted = false;

                    BeginningCamera.instance.Hide();
                }

                // When the user bowls, a bowler must be picked before play starts.
                if (!isAIBowling){
                    if(!BowlerSelectionCutScene.instance.hasShownCutScene)  CutSceneManager.csm.addCutScene(BowlerSelectionCutScene.instance);
                }

                // The scorecard for the side the user plays is queued once, and the frame returns
                // so the cutscene can run first. In save mode a later innings also queues the
                // walk-in here.
                if(!TutorialManager.IsFTUEActive)
                {
                    if (isAIBowling)
                    {
                        if (!BattingScoreCardCutScene.instance.hasShownCutScene)
                        {
                            CutSceneManager.csm.addCutScene(BattingScoreCardCutScene.instance);

                            if (SaveMode.instance.isUserPlayingSaveMode)
                            {
                                if (!isFirstInnings)
                                {
                                    CutSceneManager.csm.addCutScene(TeamWalkinCutScene.instance);
                                }
                            }
                            return;
                        }
                    }
                    else
                    {
                        if (!BowlingScorecardCutScene.instance.hasShownCutScene)
                        {
                            CutSceneManager.csm.addCutScene(BowlingScorecardCutScene.instance);

                            if (SaveMode.instance.isUserPlayingSaveMode)
                            {

                                if (!isFirstInnings)
                                {
                                    CutSceneManager.csm.addCutScene(TeamWalkinCutScene.instance);
                                }
                            }
                            return;
                        }
                    }

                }
            }
            else
            {

                // Swaps ends at the start of an over, once changeState_Umpire_BeginState has armed
                // the swap.
                if(overManager.currentOver.balls.Count == 0 && switchPlayer)
                {
                    switchPlayer = false;
                    swapBatsmanRunnerSides();
                }

                if (Match.mmd.gameMode.mode == Mode.TEST)
                {
                    if (!sessionOverChecked)
                    {
                        sessionOverChecked = true;
                        if (!InningDayCutScene.instance.hasShownCutScene)
                        {
                            switch (DaySystem.isSessionOver())
                            {
                                case 1:
                                    InningDayCutScene.instance.screenToShow = 1;
                                    CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
                                    break;
                                case 2:
                                    InningDayCutScene.instance.screenToShow = 2;
                                    CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
                                    break;
                                case 3:
                                    InningDayCutScene.instance.screenToShow = 3;
                                    CutSceneManager.csm.addCutScene(InningDayCutScene.instance);
                                    break;
                                default:
                                    break;
                            }

                        }


                    }
                }

                // After a wicket, the dismissed player is recorded and the user is asked to pick
                // the next batter. The frame returns until that cutscene has been shown. If both
                // are out, the runner is recorded because it is assigned last.
                if (battingTeam.runner.isOut || battingTeam.currentBatsman.isOut)
                {
                    if (!BatSelectionCutscene.instance.hasShownCutScene)
                    {
                        if (battingTeam.currentBatsman.isOut) {
                            battingTeam.dismissedPlayer = battingTeam.currentBatsman;
                    }
                        if (battingTeam.runner.isOut) {
                            battingTeam.dismissedPlayer = battingTeam.runner;
                        }

                        CutSceneManager.csm.addCutScene(
                            BatSelectionCutscene.instance
                            );
                        BatSelectionCutscene.instance.instruction.text = "SELECT NEXT PLAYER TO BAT";
                        return;
                    }

                }
                else if (!TutorialManager.IsFTUEActive && overManager.currentOver.balls.Count == 0)
                {
                    if (isAIBowling)
                    {
                        if (!BattingScoreCardCutScene.instance.hasShownCutScene)
                        {
                            CutSceneManager.csm.addCutScene(BattingScoreCardCutScene.instance);
                            return;
                        }

                    }else
                    {
                        if (!BowlingScorecardCutScene.instance.hasShownCutScene)
                        {
                            CutSceneManager.csm.addCutScene(BowlingScorecardCutScene.instance);
                            return;
                        }

                    }

                }


            // When the AI bowls, the start of an over picks the bowler if none is set. It then
            // takes the field arrangement from the selector, or from the bowler's preferred
            // arrangement in multiplayer. Right-handed bowlers get side -1, others side 1.
            // Mid-over, the side is left to changeBowlingSide's default.
            if (isAIBowling){

                    if (overManager.currentOver.balls.Count == 0){
                        if (overManager.currentOver.bowledBy == null){
                            bowlingTeam.changeToNextBowler(overManager.currentOver);
                            int index = FieldArrangementSelector.instance.getFieldingArrangementIndex(Match.mmd.currentInnings.bowlingTeam.currentBowler);
                            if (Match.mmd.isMultiplayerMatch)
                            {
                                index = Match.mmd.currentInnings.bowlingTeam.currentBowler.preferredFiedlArrangement;
                            }
                            FieldManager.fm.currentArrangement = FieldManager.fm.fieldArrangements[index];

                            if (bowlingTeam.currentBowler.info.isRightHandedBowler) {
                                BowlerManager.bm.changeBowlingSide(-1);
                                Debug.Log("play animation -1");
                            }
                            else{
                                BowlerManager.bm.changeBowlingSide(1);
                                Debug.Log("play animation 1");
                            }

                        }
                        else{
                            int index = FieldArrangementSelector.instance.getFieldingArrangementIndex(Match.mmd.currentInnings.bowlingTeam.currentBowler);
                            if (Match.mmd.isMultiplayerMatch)
                            {
                                index = Match.mmd.currentInnings.bowlingTeam.currentBowler.preferredFiedlArrangement;
                            }
                            FieldManager.fm.currentArrangement = FieldManager.fm.fieldArrangements[index];
                        }
                    }
                    else{
                        BowlerManager.bm.changeBowlingSide();
                    }

                /// TO CHANGE THE FIELD
                    if (overManager.currentOver.getCountableDeliveries() == 3 && overManager.currentOver.getScore() >= 9)
                    {
                        int index = FieldArrangementSelector.instance.getFieldingArrangementIndex();
                        FieldManager.fm.currentArrangement = FieldManager.fm.fieldArrangements[index];
                    }

                }
                else
                {
                    // When the user bowls in multiplayer, each over uses the current bowler's
                    // preferred arrangement.
                    if(overManager.currentOver.balls.Count == 0 && Match.mmd.isMultiplayerMatch)
                    {
                        int index = FieldArrangementSelector.instance.getFieldingArrangementIndex(Match.mmd.currentInnings.bowlingTeam.currentBowler);
                        index = Match.mmd.currentInnings.bowlingTeam.currentBowler.preferredFiedlArrangement;
                        FieldManager.fm.currentArrangement = FieldManager.fm.fieldArrangements[index];
                    }
                }


            // When the AI is bowling, a new batsman who has not faced a ball since a wicket gets
            // the walk-out and walk-in cutscenes before play resumes.
            if(!WalkinBatsmanCutScene.instance.hasShownCutScene && battingTeam.justCameToPitch != null &&
                   battingTeam.justCameToPitch.ballsFaced == 0 && battingTeam.previousBatsman != null &&
                   Match.mmd.currentInnings.overManager.lastBall != null &&
                   Match.mmd.currentInnings.overManager.lastBall.isWicket && Match.mmd.currentInnings.isAIBowling)
            {
                CutSceneManager.csm.addCutScene(WalkoutBatsmanCutScene.instance);
                CutSceneManager.csm.addCutScene(WalkinBatsmanCutScene.instance);
                return;
            } else if (!isAIBowling)
            {
                // When the user bowls, a new over without a bowler waits for bowler selection.
                if(overManager.currentOver.balls.Count == 0 && overManager.currentOver.bowledBy == null && !BowlerSelectionCutScene.instance.hasShownCutScene)
                {
                    CutSceneManager.csm.addCutScene(BowlerSelectionCutScene.instance);
                    return;
                }
                BowlerManager.bm.loadBowlerCharacteristics();
            }

            // Every gate has passed. Players are placed instantly and the state moves to bowler
            // waiting. The per-ball cutscene flags and the session check are then reset, so each
            // can trigger again on the next ball.
            this.assignPositions();

            this.moveToPositionsInstantly();



            Umpire.ump.makeUmpireIdleOrReady();
            this.changeState_beginState_bowlerWaiting();
            CurrentBatsmanStatsCutScene.instance.hasShownCutScene = false;
            WalkinBatsmanCutScene.instance.hasShownCutScene = false;
            CurrentBolwerStatsCutScene.instance.hasShownCutScene = false;
            CurrentBatsmanStatsCutScene.instance.hasShownCutScene = false;
            BattingScoreCardCutScene.instance.hasShownCutScene = false;
            BowlingScorecardCutScene.instance.hasShownCutScene = false;
            BowlerSelectionCutScene.instance.hasShownCutScene = false;
            TeamWalkinCutScene.instance.hasShownCutScene = false;
            CurrentBatsman50Or100.instance.hasShownCutScene = false;
            InningOverCutScene.instance.hasShownCutScene = false;
            InningDayCutScene.instance.hasShownCutScene = false;
            sessionOverChecked = false;

            }
        break;
		
		
		case "bowlerWaiting_1":
		// Each bowler-waiting frame restarts the umpire's wait, using the current bowling side.
		Umpire.ump.StopUmpireCoroutine();
		Umpire.ump.UmpireWaitBowler(BowlerManager.bm.bowlingSide);
                Update_bowlerWaiting();
            break;
		
		case "bowlerRuning_2":
		// Clears the umpire's run-once guard so the umpire phase can run its actions again after
		// this delivery.
		Umpire.ump.onlyCallOnce = false;
            Update_bowlerRunning();
            break;
		
        case "balldelivered_3":
            Update_ballDelivered();
            break;
		
		// While the ball travels after a hit, fielders, keeper, batsman input, bowler and umpire
		// are all updated every frame.
		case "ballHitTravelling_5":
			Update_ballHitTravelling();
			FieldManager.fm.makeFielderIdle();
            FieldManager.fm.FielderUpdate();
            WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);			
			BatsmanInputProcessor.bip.BatsmanStrokeSelectionUpdate();
			BowlerManager.bm.ballHitTravelling();
            Umpire.ump.goToPosition();
			break;
		
		case "ballReturningBack_6":
			WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);			
			BatsmanInputProcessor.bip.BatsmanStrokeSelectionUpdate();
			BowlerManager.bm.ballHitTravelling();
			break;


            case "Umpire_8":
                // Idles the fielders and stops the coroutines of the player in the fielder3 role.
                // SwitchingCoroutine's flag chooses between Unity coroutines and the MEC variant.
                FieldManager.fm.makeNormalFielderIdle();
                FieldManager.fm.isIdealAnimationPlay = false;                
                FieldManager.fm.makeFielderIdle();
                foreach (Player player in Match.mmd.currentInnings.bowlingTeam.rosterPlayers)
                {
                    if (player.playerRole == "fielder3")
                    {
                        if(!SwitchingCoroutine.instance.Switch_To_MEC)
                        {
                            player.StopAllCoroutines();
                        }
                        else
                        {
                            player.StopAllCoroutines_MEC();
                        }
                    }
                }
                Umpire.ump.StopUmpireCoroutine();
                Umpire.ump.UmpireUpdate();
                break;
        }
    }
	
    

    /// <summary>
    /// Swaps the striker and runner references, then rewrites both role strings to match their new
    /// ends.
    /// </summary>
    public void swapBatsmanRunnerSides(){
        Player temp = battingTeam.currentBatsman;
        battingTeam.currentBatsman = battingTeam.runner;
        battingTeam.runner = temp;
        battingTeam.currentBatsman.playerRole = "Batsman0";
        battingTeam.runner.playerRole = "Runner1";
    }

    
	/// <summary>
	/// Gates the start of each delivery. It waits for the camera animation, any stats cutscenes and
	/// players still running, then starts the bowling UI once. An AI bowler goes straight to
	/// running; a user bowler updates the UI every frame until it triggers the run.
	/// </summary>
	public void Update_bowlerWaiting()
    {
        FieldManager.fm.isIdealAnimationPlay = false;

        if (MainCameraAnimation.instance.isPlaying)
        {
            return;
        }

        // Resets the shot selector's best score before each delivery.
        ShotSelector.ss.maxShotScore = -1;
        
        // At the start of an over both stats cutscenes are queued, gated only on the bowler
        // cutscene's flag.
        if (overManager.currentOver.balls.Count == 0)
        {     
            if (!CurrentBolwerStatsCutScene.instance.hasShownCutScene)
            {
                CutSceneManager.csm.addCutScene(CurrentBatsmanStatsCutScene.instance);
                CutSceneManager.csm.addCutScene(CurrentBolwerStatsCutScene.instance);
                return;
            }
        }else if(ballEndedAtGameplayCam)
        {
            // Mid-over, when the last ball ended at the gameplay camera, AI batting shows the
            // bowler's stats and user batting shows the batsman's stats.
            if(isAIBatting)
            {
                if (!CurrentBolwerStatsCutScene.instance.hasShownCutScene)
                {
                    CutSceneManager.csm.addCutScene(CurrentBolwerStatsCutScene.instance);
                    return;
                }
            }
            else 
            {
                if (!CurrentBatsmanStatsCutScene.instance.hasShownCutScene)
                {
                    CutSceneManager.csm.addCutScene(CurrentBatsmanStatsCutScene.instance);
                    return;
                }
            }
        }

        if (PlayerGOholder.pp.checkIfPlayersStillRunning()) {
            return;
        }

        if(!executedStartBowling){
            executedStartBowling = true;
            BowlingUser.bUI.beginBowlingUI();
        }


        if (isAIBowling){
            changeState_bowlerWaiting_bowlerRunning();
        }else{
            BowlingUser.bUI.updateBowlingUI();
        }
        
    }
    
    
    /// <summary>
    /// Per-frame updates while the bowler runs in.
    /// </summary>
    public void Update_bowlerRunning(){
        BatsmanInputProcessor.bip.BatsmanStrokeSelectionUpdate();
        BowlerManager.bm.bowlerRunning();
         WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);
    }
    
    public void Update_ballDelivered(){
        WicketKeeperManager.wkm.wicketKeeperUpdate(inningStates);
        BatsmanInputProcessor.bip.BatsmanStrokeSelectionUpdate();
    }
    
    
     
    private void Update_ballHitTravelling() {
         BounceAt.bt.hidePointer();

    }
    
    
    ////////////////////////////////
    /// STATE TRANSITIONS

    public void changeState_bowlerWaiting_bowlerRunning()
    {
        // Starts the run-up. The crowd volume steps up from 0.13 to 0.16, and the stats cutscene
        // flags are cleared so they can show before the next ball. Strafe controls appear only
        // when the user bats, and recording starts.
        ShadowMaker.instance.followBatsman = false;
        CrowdSoundModulator.csm.SetEnthusiasmTo(0.16f, 0.25f);
        CurrentBolwerStatsCutScene.instance.hasShownCutScene = false;
        CurrentBatsmanStatsCutScene.instance.hasShownCutScene = false;
        BatsmanInputProcessor.bip.changeStateToBowlerRunning();
        BowlerManager.bm.beginBowling();
        // The setter readies the fielders and sets the timing marker for the run-up.
        this.inningStates = "bowlerRuning_2";
        FieldManager.fm.makeAllFieldersReady();
        
        if(!Match.mmd.currentInnings.isAIBatting) {
            BatsmanMoveControlPannel.bmc.showStrafeControls();
        }

        GameHUD.instance.updateHUDMsgBowlerRunning();
        
        RecordManager.Instance.startRecording();
        
    }
	
    public void changeState_bowlerRunning_ballDelivered(){
        // Raises the crowd to 0.18 at release.
        CrowdSoundModulator.csm.SetEnthusiasmTo(0.18f, 0.25f);
        BatsmanInputProcessor.bip.changeStateToBallDelivered();
        this.inningStates = "balldelivered_3";
        GameHUD.instance.updateHUDMsgBallDelivered();
    }
    
    /// <summary>
    /// Hands over to the umpire phase; the begin state is reached later through
    /// changeState_Umpire_BeginState.
    /// </summary>
    public void changeState_ballDelivered_BeginState(){
        Umpire.ump.makeUmpireIdleOrReady();
        this.inningStates = "Umpire_8";
    }

    public void changeState_fromTo_ballHittedTravelling(){
        // The crowd jumps to 0.4 when the ball is hit, and the power meter is hidden.
        CrowdSoundModulator.csm.SetEnthusiasmTo(0.4f,0.2f) ;
        PowerMeter.pm.hide();
        this.inningStates = "ballHitTravelling_5";
        GameHUD.instance.updateBallHitTravelling();
    }

    public void changeState_beginState_bowlerWaiting(){
        // Clears the bat-selection flag and executedStartBowling so the next delivery can use them
        // again. It also resets the stadium walls and starts the main camera animation that
        // Update_bowlerWaiting waits on.
        CrowdSoundModulator.csm.SetEnthusiasmTo(0.13f, 0.25f);
        ShadowMaker.instance.followBatsman = true;
        GameHUD.instance.updateHUDMsgBowlerWaiting();
        BatSelectionCutscene.instance.hasShownCutScene = false;
        this.inningStates = "bowlerWaiting_1";
        BowlingAI.bAI.updateSpeedLimitsBasedOnCurrentBowler();
        Stadium.instance.resetWalls();

        executedStartBowling = false;

        MainCameraAnimation.instance.startAnimation();
        fielderCam.fc.generateNewRandom();
    }
   
    
    public void changeState_BallHittedTravelling_To(Innings state){
        // Goes straight to the begin state. Unlike changeState_Umpire_BeginState, it neither arms
        // the end swap nor touches the lbw flag.
        this.inningStates = "beginState_0";
     
         
    }
    
    public void changeState_BallHittedTravelling_ballReturningBack(){
        // Idles the fielders before the ball comes back, and moves the keeper into the same state.
        FieldManager.fm.makeNormalFielderIdle();
        FieldManager.fm.isIdealAnimationPlay = false;
        FieldManager.fm.makeFielderIdle();

        this.inningStates = "ballReturningBack_6";
        WicketKeeperManager.wkm.changeStateTo(inningStates);
        GameHUD.instance.updateHUDMsgBallReturningBack();
    }
    

    /// <summary>
    /// Ends a ball. It arms switchPlayer so the next over starts with ends swapped, allows lbw
    /// again and sets the crowd to 0.2.
    /// </summary>
    public void changeState_Umpire_BeginState(){
        Umpire.ump.ressetUmpireAnimGOPos();
        this.inningStates = "beginState_0";
		switchPlayer = true;
		BallInformationHolder.ballInfo.allowedLbw = true;
		CrowdSoundModulator.csm.SetEnthusiasmTo(0.2f,0.25f);
        
     
    }
}

/// <summary>
/// Holds two private strings naming player movement statuses.
/// </summary>
public class AllPlayersMovementStatus
{
    string MovingToPositions = "MovingToPositions";
    string ReadyForNextAction = "ReadyForNextAction";


}
