/*
 * Runs the in-match heads-up display: a score block with team name and flag, two ticker text
 * lines, and a feed to the stadium scoreboard, all read from the current innings in Match.mmd.
 * Small builder methods each compute one piece of text (batsmen, bowler, rates, extras,
 * boundaries, fall of wickets, this over) and write it to primaryMsg or secondryMsg. The updateHUD
 * methods choose which builders run together, so the builder that writes last to a line sets what
 * it shows. The rate and target builders only store strings in fields, and runRateAndTarget joins
 * those strings. In tutorial mode many entry points put TUTORIAL MODE in the primary line and
 * stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHUD : MonoBehaviour {
    public GameObject hUDsRoot;
    public Text countryName;
    public Image countryImageBG,countryImage;
    public Text score;
    public Text primaryMsg, secondryMsg;
    /// <summary>
    /// Shared scratch string that most builders overwrite, so it only holds the text of whichever
    /// builder ran last.
    /// </summary>
    public string message;
    public Text overBalls;

    public Color yourTeamFlagBG;
    public Color oppoTeamFlagBG;

    /// <summary>
    /// Last score and overs text, cached by resetHUDScore and setHUDScore; only setHUDScore passes
    /// them on to StadiumScoreBoard.
    /// </summary>
    string stadiumOvers, stadiumScore;

    /// <summary>
    /// Set in Awake; other code reaches the HUD through this one reference, so a second GameHUD
    /// would replace it.
    /// </summary>
    public static GameHUD instance;

    /// <summary>
    /// Hold the last text built by curRunRateMsg, reqRunRateMsg and targetMsg so that
    /// runRateAndTarget can combine them on the secondary line.
    /// </summary>
    string currrentRR, RRR, target;

    public int w;

    /// <summary>
    /// Registers the instance before deactivating the object, so the reference stays usable while
    /// the HUD starts hidden.
    /// </summary>
    public void Awake () {
        instance = this;
        gameObject.SetActive (false);
    }

    public void matchEntryMsg () {
        // In save mode the entry text is the batsmen line plus this over's balls, and the
        // fresh-match and wicket checks are skipped.
        if (SaveMode.instance.isUserPlayingSaveMode) {
            currentBatsmanRunnerStatusMsg ();
            currentOverStatusMsg ();
            return;
        }
        int oversCount = Match.mmd.currentInnings.overManager.overs.Count;
        // Counts as the very start of the innings only when at most one over exists and the first
        // over has no balls; reading overs[0] needs at least one over in the list.
        if (oversCount <= 1 && Match.mmd.currentInnings.overManager.overs[0].balls.Count <= 0) {
            primaryMsg.text = "LIVE FROM BENGALURU";
            secondryMsg.text = string.Empty;
        } else if (Match.mmd.currentInnings.overManager.lastBall.isWicket) {
            fallOfWicketsMsg ();
        }
    }


    public void defaultHUDMsg () {
        // At an over boundary (no balls yet in the current over), a Test match past its first over
        // shows innings, day and session; every other case shows the opening banner.
        if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0) {
            int oversCount = Match.mmd.currentInnings.overManager.overs.Count;
            if (Match.mmd.gameMode.mode == Mode.TEST && oversCount > 1) {
                // The innings number is 1 when the current innings is the batting team's
                // first-innings object, otherwise 2.
                int inningNo = (Match.mmd.currentInnings.battingTeam.battingInnings1 == Match.mmd.currentInnings) ? 1 : 2;
                secondryMsg.text = "INNINGS " + inningNo + " - DAY " + DaySystem.getDayInt () + " / SESSION " + DaySystem.getSessionInt ();

                currentBatsmanRunnerStatusMsg ();
            } else {
                primaryMsg.text = "LIVE FROM BENGALURU";
                secondryMsg.text = string.Empty;
            }
        } else {
            currentBatsmanRunnerStatusMsg ();
        }

    }

    /// <summary>
    /// Builds a chase line such as "X Needs 34 Runs in 5.4 Overs"; any exception while reading
    /// match state falls back to the boundaries line.
    /// </summary>
    public void defaultHUDMsg2 () {
        if (TutorialManager.IsFTUEActive) {
            primaryMsg.text = "TUTORIAL MODE";
            return;
        }
        try {
            OverManagement currentOverManager = Match.mmd.currentInnings.overManager;
            int requiredRuns = Match.mmd.target - currentOverManager.totalRuns;
            int ballsOver = 6 - currentOverManager.currentOver.getCountableDeliveries ();
            int oversRem = Match.mmd.noOfOvers - currentOverManager.overs.Count;

            this.message = Match.mmd.currentInnings.battingTeam.fullName + " Needs ";
            // The singular "Run" is used for 1 and for anything below it.
            this.message += requiredRuns + (requiredRuns > 1 ? " Runs in " : " Run in ");

            // From two remaining overs upward it shows overs.balls: noOfOvers 20, overs.Count 15
            // and 2 deliveries give oversRem 5, ballsOver 4 and "5.4 Overs". An untouched current
            // over (ballsOver 6) reads as "6.0 Overs". Below two overs it counts balls: oversRem 1
            // with 3 left gives "9 Balls".
            if (oversRem >= 2) {
                if (ballsOver == 6) {
                    this.message += ((oversRem + 1) + "." + 0 + " Overs");
                } else {
                    this.message += (oversRem + "." + ballsOver + " Overs");
                }
            } else {
                this.message += (((oversRem * 6) + ballsOver) + " Balls");
            }
            secondryMsg.text = this.message;
        } catch {
            boundariesMsg ();
        }

    }

    /// <summary>
    /// Builds the batsmen line with the striker marked by an asterisk, e.g. "  A* 23(18)    B
    /// 5(9)", upper-cased into the primary line; it also overwrites message.
    /// </summary>
    public void currentBatsmanRunnerStatusMsg () {
        Player currentBatsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
        Player currentRunner = Match.mmd.currentInnings.battingTeam.runner;

        string batsmanMsg = string.Format ("  {0}* {1}({2})    {3} {4}({5})", currentBatsman.info.name, currentBatsman.runsScored, currentBatsman.ballsFaced, currentRunner.info.name, currentRunner.runsScored, currentRunner.ballsFaced);
        message = batsmanMsg;
        primaryMsg.text = message.ToUpper ();
    }

    public void curRunRateMsg () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }

        OverManagement om = Match.mmd.currentInnings.overManager;
        // Counts balls so far: 7 full overs plus 3 counted deliveries is 45 balls, and 45 runs
        // then give 45 / 7.5 = 6.00 rpo. With zero balls the text is left empty, which avoids
        // dividing by zero.
        int balls = om.totalOvers () * 6 + om.currentOver.getCountableDeliveries ();
        if (balls == 0) {
            this.message = string.Empty;
        } else {
            this.message = "CRR: " + (om.totalRuns / (balls / 6f)).ToString ("F2") + " rpo";
        }

        // Stored for runRateAndTarget; this method writes no label itself.
        currrentRR = message;

    }

    public void reqRunRateMsg () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        OverManagement om = Match.mmd.currentInnings.overManager;
        int requiredRuns = Match.mmd.target - om.totalRuns;
        // Balls left in the full allocation: 20 overs is 120 balls, and with 90 bowled 30 remain.
        // Needing 50 then gives 50 / 30 * 6 = 10.00 rpo. The float cast keeps the division from
        // truncating.
        int ballsRem = Match.mmd.noOfOvers * 6 - (om.totalOvers () * 6 + om.currentOver.getCountableDeliveries ());
        this.message = "RRR: " + ((requiredRuns / (float) ballsRem) * 6).ToString ("F2") + " rpo";

        RRR = message;

    }

    public void targetMsg () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        int runsToWin = Match.mmd.target - Match.mmd.currentInnings.overManager.totalRuns;
        // Shows the target itself, not the runs still needed.
        this.message = "Target : " + Match.mmd.target.ToString ();

        target = message;
    }

    /// <summary>
    /// Fills the secondary line with run-rate context and then the primary line with the batsmen.
    /// The three builders must run first because this method reads the strings they leave in the
    /// fields.
    /// </summary>
    public void runRateAndTarget () {
        curRunRateMsg ();
        reqRunRateMsg ();
        targetMsg ();
        OverManagement om = Match.mmd.currentInnings.overManager;
        int balls = om.totalOvers () * 6 + om.currentOver.getCountableDeliveries ();
        int finalScore = 0;
        if (balls == 0) {
            finalScore = 0;
        } else {
            // The run rate is truncated to an int before it is scaled, then 0 to 12 random runs
            // are added (Random.Range with int bounds excludes 13). For example, 60 runs off 60
            // balls in a 20-over game give 6 * 20 = 120, so 120 to 132.
            finalScore = (int) (om.totalRuns / (balls / 6f)) * Match.mmd.noOfOvers + Random.Range (0, 13);
        }
        if (Match.mmd.gameMode.mode == Mode.TEST) {
            int myTeamRuns = 0, oppoTeamRuns = 0;
            // Each Test branch totals both sides' runs over the relevant innings objects, then
            // shows the gap as LEAD BY or TRAIL BY, using "RUN" only when the gap is 1 or less.
            if (Match.mmd.currentInnings.inningIndex == 1) {
                if (Match.mmd.currentInnings.isAIBatting) {
                    OverManagement omPlayer = Match.mmd.yourTeam.battingInnings1.overManager;
                    OverManagement omAi = Match.mmd.currentInnings.overManager;
                    myTeamRuns = omPlayer.totalRuns;
                    oppoTeamRuns = omAi.totalRuns;
                } else {
                    OverManagement omAi = Match.mmd.opponentTeam.battingInnings1.overManager;
                    OverManagement omPlayer = Match.mmd.currentInnings.overManager;
                    myTeamRuns = omAi.totalRuns;
                    oppoTeamRuns = omPlayer.totalRuns;
                }

                if (myTeamRuns > oppoTeamRuns) {
                    secondryMsg.text = currrentRR.ToUpper () + "   " + Match.mmd.currentInnings.battingTeam.teamName + " TRAIL BY " + Mathf.Abs (myTeamRuns - oppoTeamRuns) + ((Mathf.Abs (myTeamRuns - oppoTeamRuns) > 1)?" RUNS ":" RUN");
                } else {
                    secondryMsg.text = currrentRR.ToUpper () + "   " + Match.mmd.currentInnings.battingTeam.teamName + " LEAD BY " + Mathf.Abs (myTeamRuns - oppoTeamRuns) + ((Mathf.Abs (myTeamRuns - oppoTeamRuns) > 1) ? " RUNS " : " RUN");

                }
            } else if (Match.mmd.currentInnings.inningIndex == 2) {
                if (Match.mmd.currentInnings.isAIBatting) {
                    OverManagement omPlayer = Match.mmd.yourTeam.battingInnings1.overManager;
                    OverManagement omAi = Match.mmd.currentInnings.overManager;
                    myTeamRuns = omPlayer.totalRuns;
                    // Here one total adds the first innings to the current innings, while the
                    // other total stays at a single first innings.
                    oppoTeamRuns = omAi.totalRuns + Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                } else {
                    OverManagement omAi = Match.mmd.opponentTeam.battingInnings1.overManager;
                    OverManagement omPlayer = Match.mmd.currentInnings.overManager;
                    myTeamRuns = omAi.totalRuns;
                    oppoTeamRuns = omPlayer.totalRuns + Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                }
                if (myTeamRuns > oppoTeamRuns) {
                    secondryMsg.text = currrentRR.ToUpper () + "   " + Match.mmd.currentInnings.battingTeam.teamName + " TRAIL BY " + Mathf.Abs (myTeamRuns - oppoTeamRuns) + ((Mathf.Abs (myTeamRuns - oppoTeamRuns) > 1)?" RUNS ":" RUN");
                } else {
                    secondryMsg.text = currrentRR.ToUpper () + "   " + Match.mmd.currentInnings.battingTeam.teamName + " LEAD BY " + Mathf.Abs (myTeamRuns - oppoTeamRuns) + ((Mathf.Abs (myTeamRuns - oppoTeamRuns) > 1) ? " RUNS " : " RUN");
                }
            } else if (Match.mmd.currentInnings.inningIndex == 3) {
                if (Match.mmd.currentInnings.isAIBatting) {
                    OverManagement omPlayer = Match.mmd.yourTeam.battingInnings2.overManager;
                    OverManagement omAi = Match.mmd.currentInnings.overManager;
                    // From inningIndex 3 both totals span two innings, and the line shows the gap
                    // plus one runs needed to win: totals of 300 and 280 give NEED 21 RUNS.
                    myTeamRuns = omPlayer.totalRuns + Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                    oppoTeamRuns = omAi.totalRuns + Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                } else {
                    OverManagement omAi = Match.mmd.opponentTeam.battingInnings2.overManager;
                    OverManagement omPlayer = Match.mmd.currentInnings.overManager;
                    myTeamRuns = omAi.totalRuns + Match.mmd.opponentTeam.battingInnings1.overManager.totalRuns;
                    oppoTeamRuns = omPlayer.totalRuns + Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
                }

                secondryMsg.text = currrentRR.ToUpper () + "   " + Match.mmd.currentInnings.battingTeam.teamName + " NEED " + Mathf.Abs ((myTeamRuns - oppoTeamRuns) + 1) + ((Mathf.Abs ((myTeamRuns - oppoTeamRuns) + 1) > 1) ? " RUNS " : " RUN") + " TO WIN";
            }
        } else {

            // Outside Test, a first innings (except in QUICK mode) shows the projected score;
            // every other case shows current rate, required rate and target together.
            if (Match.mmd.currentInnings.isFirstInnings && Match.mmd.gameMode.mode != Mode.QUICK) {
                secondryMsg.text = currrentRR.ToUpper () + "    PREDICTED SCORE: " + finalScore;
            } else {
                secondryMsg.text = currrentRR.ToUpper () + "    " + RRR.ToUpper () + "    " + target.ToUpper ();
            }
        }
        currentBatsmanRunnerStatusMsg ();
    }




    public void extrasMsg () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        int currentExtrasCount = 0;
        // Extras are summed over every over of the current innings on each call, not kept as a
        // running total.
        foreach (Over over in Match.mmd.currentInnings.overManager.overs) {
            currentExtrasCount += over.getExtras ();
        }
        this.message = "Extras:   " + currentExtrasCount;
        secondryMsg.text = message.ToUpper ();

    }

    public void boundariesMsg () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        int currentFoursCount = 0, currentSixesCount = 0;
        foreach (Over over in Match.mmd.currentInnings.overManager.overs) {
            currentFoursCount += over.getFoursBoundaries ();
            currentSixesCount += over.getSixesBoundaries ();
        }
        this.message = "Boundries:  " + currentFoursCount + " (4s)" + "   " + currentSixesCount + " (6s)";
        secondryMsg.text = message.ToUpper ();


    }

    public void fallOfWicketsMsg () {
        string fowMsg = string.Empty;
        for (int i = 0; i < Match.mmd.currentInnings.overManager.fowDeliveries.Count; i++) {
            // Each entry is the score at that wicket, a slash and the wicket number, e.g. "FOW:
            // 34/1  78/2  ".
            fowMsg = fowMsg + string.Empty + Match.mmd.currentInnings.overManager.fowDeliveries[i].scoreTillThisDelivery + "/" + (i + 1) + "  ";
        }
        primaryMsg.text = "FOW:  " + fowMsg;
        secondryMsg.text = string.Empty;
    }

    public void currentBowlerStatusMsg () {
        Player currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
        // Bowling figures read as wickets-runs, e.g. "2-31".
        string bowlerMsg = string.Format (" {0}  {1}-{2}", currentBowler.info.name, currentBowler.wicketsTaken, currentBowler.runsGiven);
        secondryMsg.text = bowlerMsg.ToUpper ();

    }

    public void currentBallSpeedMsg () {
        // Multiplying by 3.6 turns metres per second into km/h, so 40 becomes "144.0 KMPH". With
        // no last ball the line is blanked.
        string speedMsg = (Match.mmd.currentInnings.overManager.lastBall != null) ? "LAST BALL SPEED : " + (Match.mmd.currentInnings.overManager.lastBall.speed * 3.6f).ToString ("F1") + " KMPH" : string.Empty;
        secondryMsg.text = speedMsg.ToUpper ();
    }

    public void currentOverStatusMsg () {
        Over over = Match.mmd.currentInnings.overManager.currentOver;

        // An empty over clears both overBalls and the secondary line and stops; otherwise each
        // ball's status is listed in delivery order.
        if (Match.mmd.currentInnings.overManager.currentOver.balls.Count <= 0) {
            overBalls.text = "  ";
            secondryMsg.text = " ";
            return;
        }
        string overMsg = string.Empty;
        for (int i = 0; i < over.balls.Count; i++) {
            overMsg = overMsg + string.Empty + over.balls[i].ballStatus () + "  ";
        }
        secondryMsg.text = "THIS OVER:  " + overMsg.ToUpper ();

    }

    public void updateHUDMsgBowlerWaiting () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        int oversCount = Match.mmd.currentInnings.overManager.overs.Count;
        // Before the first ball of the innings, the default banner is shown instead of rates.
        if (oversCount <= 1 && Match.mmd.currentInnings.overManager.overs[0].balls.Count <= 0) {
            defaultHUDMsg ();
            return;
        }
        currentBatsmanRunnerStatusMsg ();

        runRateAndTarget ();
    }

    public void updateHUDMsgBowlerRunning () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        currentBatsmanRunnerStatusMsg ();
        currentBowlerStatusMsg ();
    }
    public void updateHUDMsgBallDelivered () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        currentBallSpeedMsg ();
        currentBatsmanRunnerStatusMsg ();

    }
    public void updateBallHitTravelling () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        currentBallSpeedMsg ();
        currentBatsmanRunnerStatusMsg ();

    }

    public void updateHUDMsgBallReturningBack () {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        currentOverStatusMsg ();
        currentBatsmanRunnerStatusMsg ();

    }

    /// <summary>
    /// Picks the follow-up text from the umpire's call, checking in order: boundaries for a four or
    /// six, extras for a no-ball or wide, fall of wickets for a wicket. A delivery flagged as both
    /// a boundary and an extra therefore shows the boundary count.
    /// </summary>
    public void updateHUDUmpireDecision (BallChar bc) {
        if (TutorialManager.IsFTUEActive) {
            message = "TUTORIAL MODE";
            primaryMsg.text = this.message;
            return;
        }
        if (bc.isFour || bc.isSix) {
            currentBatsmanRunnerStatusMsg ();
            boundariesMsg ();
        } else if ((bc.isNoBall || bc.isWideBall)) {
            currentBatsmanRunnerStatusMsg ();
            extrasMsg ();
        } else if (bc.isWicket) {
            fallOfWicketsMsg ();
        }
    }


    /// <summary>
    /// Toggles hUDsRoot only, not this component's own GameObject.
    /// </summary>
    public void showGameHUD () {
        hUDsRoot.SetActive (true);
    }

    public void hideGameHUD () {
        hUDsRoot.SetActive (false);

    }

    /// <summary>
    /// Refreshes the score block ("runs-wickets (overs)"), team name and flag, and caches the
    /// scoreboard strings without updating StadiumScoreBoard.
    /// </summary>
    public void resetHUDScore () {
        countryName.text = Match.mmd.currentInnings.battingTeam.teamName;
        score.text = Match.mmd.currentInnings.overManager.totalRuns.ToString () + "-" + Match.mmd.currentInnings.wicketsFallen + " (" + Match.mmd.currentInnings.overManager.oversStatusString () + ")";
        countryImage.sprite = Match.mmd.currentInnings.battingTeam.flag;
        setFlagBg ();
        stadiumOvers = Match.mmd.currentInnings.overManager.oversStatusString ();
        stadiumScore = Match.mmd.currentInnings.overManager.totalRuns.ToString () + "-" + Match.mmd.currentInnings.wicketsFallen;
    }

    public void setHUDScore () {
        Innings currentInning = Match.mmd.currentInnings;
        countryName.text = currentInning.battingTeam.teamName;
        score.text = Match.mmd.currentInnings.overManager.totalRuns.ToString () + "-" + Match.mmd.currentInnings.wicketsFallen + " (" + Match.mmd.currentInnings.overManager.oversStatusString () + ")";
        countryImage.sprite = currentInning.battingTeam.flag;
        setFlagBg ();
        stadiumOvers = currentInning.overManager.oversStatusString ();
        stadiumScore = Match.mmd.currentInnings.overManager.totalRuns.ToString () + "-" + Match.mmd.currentInnings.wicketsFallen;

        // In FULLGAME and TEST the first innings sends no target and no over limit to the board.
        // Later innings send target minus one with the first innings' wickets, e.g. target 151
        // with 7 first-innings wickets gives "150/7".
        if (Match.mmd.gameMode.mode == Mode.FULLGAME || Match.mmd.gameMode.mode == Mode.TEST) {
            if (Match.mmd.firstInnings == currentInning) {
                StadiumScoreBoard.setScoreBoard (currentInning.battingTeam, currentInning.bowlingTeam, stadiumScore, string.Empty, stadiumOvers, string.Empty, true);

            } else {
                StadiumScoreBoard.setScoreBoard (currentInning.battingTeam, currentInning.bowlingTeam, stadiumScore, (Match.mmd.target - 1).ToString () + "/" + Match.mmd.firstInnings.wicketsFallen, stadiumOvers, Match.mmd.noOfOvers.ToString (), true);

            }
        } else {
            // Other modes always send target minus one and the over limit, even in the first
            // innings.
            StadiumScoreBoard.setScoreBoard (currentInning.battingTeam, currentInning.bowlingTeam, stadiumScore, (Match.mmd.target - 1).ToString () + "/4", stadiumOvers, Match.mmd.noOfOvers.ToString (), true);

        }

    }

    /// <summary>
    /// In multiplayer the flag backing takes the colour of the batting side, yours or the
    /// opponent's; outside multiplayer it is reset to white and hidden.
    /// </summary>
    void setFlagBg () {

        if (Match.mmd.isMultiplayerMatch) {
            countryImageBG.enabled = true;
            if (Match.mmd.currentInnings.battingTeam == Match.mmd.yourTeam) {
                countryImageBG.color = yourTeamFlagBG;
            } else {
                countryImageBG.color = oppoTeamFlagBG;
            };
        } else {
            countryImageBG.color = Color.white;
            countryImageBG.enabled = false;
        }
    }


    public void showPopUps (string popMsg) {



    }
}
