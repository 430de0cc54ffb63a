/*
 * Holds the settings, teams and innings of the current match on a persistent singleton, mmd.
 * startMatch either builds fresh innings for the game mode and starts the first, or, when a save
 * is being played, resumes the first incomplete innings; in multiplayer it also accepts a started
 * challenge by RPC. UpdateMatch is then called repeatedly, advancing the current innings until
 * complete, then preparing, starting and saving the next.
 */
using UnityEngine;
using System;
using Nakama;
using VoxelBusters.NativePlugins;
using VoxelBusters.RuntimeSerialization;

[System.Serializable]
[RuntimeSerializable(typeof(MonoBehaviour), true, false)] 
public class Match : MonoBehaviour {
	public static Match mmd;
	public int target , wicketsLost;
	public simulation.FakeData fakeData;
	public FieldArrangement manualFieldArrangement;
	public Team yourTeam, opponentTeam;
	public GameMode gameMode;
	public string selectedFieldingType = "preset";
	public bool tossWon = true;
	public bool userBatsFirst = true;
	public string difficulty;
	public int noOfOvers ;
	public int overLimitPerBowler ;
	public int followOnRuns;
    public bool isMultiplayerMatch;
	//Multiplayer
	public MpTournament mpTournament;
	public MpMatch mpMatch;
	public string matchMakingType;
    public MpChallenge rcbChallengeData;
    /// <summary>
    /// Alias that reads and writes rcbChallengeData.
    /// </summary>
    public MpChallenge mimemexChallengeData { get { return rcbChallengeData; } set { rcbChallengeData = value; } }
    public InAppNotifyMessages inAppMessages;
	public bool isSinglePlayerMode;
    public int countableBallsToSimulate = 1;
    public int oversToSimulate = 1;
    /// <summary>
    /// startMatch fills at most slots 0 to 3; the fifth slot keeps UpdateMatch's lookup after the
    /// fourth innings in range.
    /// </summary>
    public Innings[] allInnings = new Innings[5];
    public Innings currentInnings;
	public int currentFeildArrangement;

	private bool startSecondInnings;
	
	public bool tillDayEnd;
	public bool testSimulate ;

	static Action<INError> wn;

	           

#region custom variables
 
	/// <summary>
	/// These four properties read and write fixed slots 0 to 3 of allInnings.
	/// </summary>
	[System.ObsoleteAttribute("use allInnings with length check, this can result in arrayIndex out of bound exception")]
	public Innings firstInnings{
		get {
			return allInnings[0];
		}
		set {
			allInnings[0] = value;
		}
 	}
	[System.ObsoleteAttribute("use allInnings with length check, this can result in arrayIndex out of bound exception")]
	public Innings secondInnings{
		get {
			return allInnings[1];
		}
		set {
			allInnings[1] = value;
		}
	}
	[System.ObsoleteAttribute("use allInnings with length check, this can result in arrayIndex out of bound exception")]
	public Innings thirdInnings{
		get {
			return allInnings[2];
		}
		set {
			allInnings[2] = value;
		}
	}
	[System.ObsoleteAttribute("use allInnings with length check, this can result in arrayIndex out of bound exception")]
	public Innings fourthInnings{
		get {
			return allInnings[3];
		}
		set {
			allInnings[3] = value;
		}
	}

#endregion

	/// <summary>
	/// Creates only the first innings and makes it current, without the resets startMatch performs.
	/// </summary>
	public void firstload()
	{
		firstInnings = new Innings(getFirstBattingTeam(), getSecondBattingTeam(), 0);
		currentInnings = firstInnings;
	}

    public void startMatch()
    {
        // A fresh match resets settings and both teams, then creates one innings, two for FULLGAME
        // or TEST and four for TEST, with the batting order alternating.
        if (!SaveMode.instance.isUserPlayingSaveMode)
        {
            resetBeforeStartingMatch();

            yourTeam.resetAllData();			// player should be reset in every inning
            opponentTeam.resetAllData();

            allInnings = new Innings[5];
            firstInnings = new Innings(getFirstBattingTeam(), getSecondBattingTeam(), 0);
            currentInnings = firstInnings;
            if (mmd.gameMode.mode == Mode.FULLGAME || mmd.gameMode.mode == Mode.TEST)
                secondInnings = new Innings(getSecondBattingTeam(), getFirstBattingTeam(), 1);

            if (mmd.gameMode.mode == Mode.TEST)
            {
                thirdInnings = new Innings(getFirstBattingTeam(), getSecondBattingTeam(), 2);
                fourthInnings = new Innings(getSecondBattingTeam(), getFirstBattingTeam(), 3);
            }

            firstInnings.startInnings(false);

        }
        else
        {
            // Resuming checks innings in order and restarts the first incomplete one; later checks
            // apply only in modes that created those innings.
            if (!firstInnings.isComplete) firstInnings.startInnings(true); //resuming first innings
            else if ((mmd.gameMode.mode == Mode.FULLGAME || mmd.gameMode.mode == Mode.TEST) && !secondInnings.isComplete) secondInnings.startInnings(true);
            else if (mmd.gameMode.mode == Mode.TEST && !thirdInnings.isComplete) thirdInnings.startInnings(true);
            else if (mmd.gameMode.mode == Mode.TEST && !fourthInnings.isComplete) fourthInnings.startInnings(true);
        }

        if (isMultiplayerMatch)
        {
            // Only a started challenge is accepted; a non-null reply stores the challenge id in
            // PlayerPrefs, replaces rcbChallengeData and reports the start to Adscalls.
            if(rcbChallengeData.state == "started")
            {
                GameRPCs.instance.RPC_AcceptChallenge(NkSessionMgr.mgr._client,rcbChallengeData.challenge_id,(MpChallenge challengeCallback) => {
                    if(challengeCallback != null)
                    {
                        PlayerPrefs.SetString("MultiplayerChallenge_Received.challengeId", rcbChallengeData.challenge_id);
                        this.rcbChallengeData = challengeCallback;
                        Adscalls.instance.TDMultiplayer_Receiver_Start(challengeCallback.c_config.no_of_overs.ToString(), mmd.yourTeam,
						                                          	   challengeCallback.c_config.challenge_fee);
						Adscalls.instance.TDFirst_Multiplayer_Receiver_Start(challengeCallback.c_config.no_of_overs.ToString(), mmd.yourTeam,
						                                           			 challengeCallback.c_config.challenge_fee);
                    }
                },(Nakama.INError error) => {
                });
            }
            else if(rcbChallengeData.state == "draft")
            {
            }
        }
    }


    public void resetBeforeStartingMatch() {
		testSimulate = false;
		tillDayEnd = false;
        selectedFieldingType = "preset";
	} 

	/// <summary>
	/// Until the current innings completes, each call forwards to UpdateInning; the call after
	/// completion switches innings.
	/// </summary>
	public void UpdateMatch() {
		if (!currentInnings.isComplete) {
			currentInnings.UpdateInning ();
		} else {
			Innings nextInnings = allInnings [currentInnings.inningIndex+1];
			// No switch happens when the next slot is empty, holds index 4, or the umpire reports
			// the match summary.
			if(nextInnings == null || nextInnings.inningIndex == 4 || Umpire.ump.checkIfMatchSummary(currentInnings)){
				Debug.Log("NO NEW INNING isLEFT");
			}
			else{

				if (currentInnings.declaredInnings) {				// if its a redeclare inning,  remove inning declare icon
					currentInnings.resetUIForDeclare ();
				}

				// The next innings is prepared from the one just finished before it becomes
				// current and starts.
				nextInnings.setUpInning(currentInnings);
				currentInnings = nextInnings;
				currentInnings.isStarted = true;
				currentInnings.startInnings (false);

                if (!SaveMode.instance.isUserPlayingSaveMode)
                {
                    // inningIndex - 1 is the innings just finished; the summary is skipped when
                    // replaying a save.
                    InningSummary.instance.showInningSummary(mmd.allInnings[currentInnings.inningIndex - 1], InningOverCutScene.inningOverScreen);
                }
               
                // State is serialised after each innings change except in multiplayer.
                if ( mmd.gameMode != GameMode.multiplayer ){
					Umpire.ump.Serialise();                   
                }
            }
		}
	}

	/// <summary>
	/// With userBatsFirst true the user's team bats in innings 0 and 2.
	/// </summary>
	public Team getFirstBattingTeam() {
		return userBatsFirst ? yourTeam : opponentTeam;
	}

	public Team getSecondBattingTeam() {
		return userBatsFirst ? opponentTeam : yourTeam;
	}

	/// <summary>
	/// The first instance becomes mmd and persists across scenes; later copies destroy their
	/// GameObject immediately.
	/// </summary>
	void Awake () {

		if (mmd == null) {
			mmd = this;
			DontDestroyOnLoad (this);
		} else if (mmd != this) {
			DestroyImmediate(this.gameObject);
		}

	}

	/// <summary>
	/// Resets userBatsFirst and tossWon to true when the component starts, overriding values set
	/// earlier.
	/// </summary>
	void Start () {
		userBatsFirst = true;		
		tossWon = true;
	}
}

[System.Serializable]
public class InAppNotifyMessages
{
    public System.Collections.Generic.List<string> messages;
}
