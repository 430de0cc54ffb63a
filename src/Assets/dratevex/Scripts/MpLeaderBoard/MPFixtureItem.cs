/*
 * Fills one fixture row of a multiplayer leaderboard with a match's team names, logos and result
 * text, and decides whether a play or rematch button shows. setData stores the tournament and
 * match, writes the labels, runs handleButtons only while MPLeaderBoardScreen.instance.timeLeft is
 * not negative, and then calls tournamentExpired, which hides both buttons once it is. Start also
 * registers tournamentExpired with ServerTime for updates. Pressing play or rematch runs
 * createTeam, which builds both Team objects from the strategies held by the tournament config.
 * loadGame then copies the tournament settings and teams into Match.mmd, fires analytics calls and
 * loads the game scene, so setData must run before either button is used.
 */
using UnityEngine;
using UnityEngine.UI;
using Nakama;
using System;
using System.Linq;

public class MPFixtureItem : MonoBehaviour
{
    /// <summary>
    /// Set by setData; its status, result, match_type, user_id and ai_id drive the row text, the
    /// buttons and team building.
    /// </summary>
    public MpMatch matchData;
    public MpTournament mpTournamentConfig;

    [Header("Texts")]
    public Text srNumberText;
    public Text nameTeam1Text;
    public Text nameTeam2Text;
    public Text resultText;
    public Text timeLeftText;

    [Header("Images")]
    public Image team1Logo;
    public Image team2Logo;

    [Header("Game Objects")]
    public GameObject playBtnGO;
    public GameObject rematchBtnGO;
    public GameObject timeLeftGO;

    public Team yourTeam;
    public Team oppoTeam;

    public PlayerInfo[] YourRosterPLayerInfos;
    public PlayerInfo[] aiRosterPLayerInfos;

    /// <summary>
    /// Filled by createTeam. loadGame reads their field_arrangement lists, so it depends on
    /// createTeam having run first.
    /// </summary>
    TStrategy sUser;
    TStrategy sAI;

    /// <summary>
    /// Used only by testingTeams: 11 batting keys, 6 bowling keys and 6 field plan numbers.
    /// </summary>
    string[] batsmans = new string[11];
    string[] bowlers = new string[6];
    int[] fieldArrangements = new int[6];

    // Use this for initialization
    private void Start()
    {
        // Lets the buttons be hidden when the tournament time runs out after the row was already
        // filled.
        ServerTime.instance.registerForUpdate(tournamentExpired);
    }

    public void setData(int index, MpTournament tournamentConfig, MpMatch matchData, string team1Name, string team2Name, Sprite logoTeam1, Sprite logoTeam2)
    {
        mpTournamentConfig= tournamentConfig;
        this.matchData = matchData;

        srNumberText.text = index.ToString();
        nameTeam1Text.text = team1Name.ToUpper();
        nameTeam2Text.text = team2Name.ToUpper();

        Debug.LogWarning("nameTeam1Text " + team1Name + " nameTeam2Text " + team2Name);

        // Branch order matters: a NO SHOW or EXPIRED status wins over any result. For example,
        // result "win" with status "won by 5 runs" reaches the third branch and shows "TEAM1\nWON
        // BY 5 RUNS", while a status containing "tie" shows only the status.
        if (matchData.status == "NO SHOW" || matchData.status == "EXPIRED")
        {
            Debug.LogWarning("EXPIRED " + team1Name + " nameTeam2Text " + team2Name);
            resultText.text = matchData.status;
        }
        else if (matchData.result == "forfeit")
        {
            Debug.LogWarning("forfeit " + team1Name + " nameTeam2Text " + team2Name);
            // For a forfeit, the second team's name is shown above the upper-cased status.
            resultText.text = team2Name.ToUpper() + "\n" + matchData.status.ToUpper();
        }
        else if(matchData.result != "notplayed")
        {
            
            Debug.LogWarning("notplayed " + team1Name + " nameTeam2Text " + team2Name);
            if( matchData.status.ToUpper().Contains("TIE"))
            {
                resultText.text = matchData.status.ToUpper();
            }
            else
            {
                resultText.text = team1Name.ToUpper() + "\n" + matchData.status.ToUpper();
            }
        }
        else if(matchData.result == "notplayed")
        {
            Debug.LogWarning("notplayed " + team1Name + " nameTeam2Text " + team2Name);
            resultText.text = string.Empty;
        }

        // Both are reset before handleButtons runs. timeLeftGO is not turned back on anywhere in
        // this class.
        rematchBtnGO.SetActive(false);
        timeLeftGO.SetActive(false);
        team1Logo.sprite = logoTeam1;
        team2Logo.sprite = logoTeam2;
        // When time has run out, handleButtons is skipped and the buttons keep whatever state they
        // had until the call below hides them.
        if(MPLeaderBoardScreen.instance.timeLeft < 0)
        {
        }
        else
        {
            handleButtons();
        }
        // Applies the expiry check right away instead of waiting for the next ServerTime update.
        tournamentExpired();
    }


    public void tournamentExpired()
    {
        if (MPLeaderBoardScreen.instance.timeLeft < 0)
        {
            playBtnGO.SetActive(false);
            rematchBtnGO.SetActive(false);
        }
    }

    /// <summary>
    /// A rematch button appears only for a non-"normal" match that belongs to the signed-in user
    /// and is still "notplayed". A play button appears for a "normal" match under the same two
    /// conditions. Every other case hides both buttons.
    /// </summary>
    private void handleButtons()
    {
        if (isRevenge(matchData.match_type) && isPlayable(matchData.user_id) && matchData.result == "notplayed")
        {
            playBtnGO.SetActive(false);
            rematchBtnGO.SetActive(true);
        }
        else
        {
            playBtnGO.SetActive(false);
            rematchBtnGO.SetActive(false);
            if (isPlayable(matchData.user_id) && matchData.result == "notplayed")
            {
                Debug.LogError("isPlayable " + true);
                playBtnGO.SetActive(true);
            }
            else
            {
                Debug.LogError("isPlayable " + false);
                playBtnGO.SetActive(false);
            }
        }
    }

    public void playBtn()
    {
        Debug.Log("playBtn");
        MpMainMenuFTUE.instance.fixturePlayBtnClicked();
        createTeam();        
    }

    public void reMatchBtn()
    {
        createTeam();
        Debug.Log("reMatchBtn");
    }

    /// <summary>
    /// Any match_type other than exactly "normal", including null or an empty string, counts as a
    /// revenge match.
    /// </summary>
    bool isRevenge(string value)
    {
        if (value == "normal")
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A match counts as playable only when its user_id equals the current Nakama session's userId.
    /// </summary>
    bool isPlayable(string value)
    {
        if (value == NkSessionMgr.mgr.userId)
        {
            return true;
        
        }
        return false;
    }

    public void createTeam()
    {
        // The user's strategy is keyed by the match's user_id and the opponent's by ai_id. Both
        // must exist in the tournament config for the team building below to work.
        sUser = mpTournamentConfig.getStrategy(matchData.user_id);
        sAI = mpTournamentConfig.getStrategy(matchData.ai_id);

        // Each roster keeps the order of the strategy's team list, and each side gets its own
        // model prefab suffix.
        YourRosterPLayerInfos = getYourPLayerInfo(sUser.team.ToArray(), "BlueTeam");
        aiRosterPLayerInfos = getYourPLayerInfo(sAI.team.ToArray(), "RedTeam");
        Leaderboard leaderboardEntry1 = mpTournamentConfig.getLeaderboardEntry(sUser.user_id);
        Leaderboard leaderboardEntry2 = mpTournamentConfig.getLeaderboardEntry(sAI.user_id);
        // The short name comes from MyMath.trimName(team_name, 3). The same logo fills both sprite
        // slots, and the rank and win, lose and played counts come from the tournament
        // leaderboard.
        yourTeam = new Team(MyMath.trimName( sUser.team_name,3), 
                            sUser.team_name, YourRosterPLayerInfos, 
                            sUser.bowling_order.ToArray(), 
                            LogoUtil.getLogo(sUser.team_logo), 
                            LogoUtil.getLogo(sUser.team_logo),
                            0,
                            mpTournamentConfig.getRank(sUser.user_id), 
                            leaderboardEntry1.win,
                            leaderboardEntry1.lose,
                            leaderboardEntry1.played);

        oppoTeam = new Team(MyMath.trimName( sAI.team_name,3), 
                            sAI.team_name, 
                            aiRosterPLayerInfos, sAI.bowling_order.ToArray(),
                            LogoUtil.getLogo(sAI.team_logo), 
                            LogoUtil.getLogo(sAI.team_logo),
                            0,
                            mpTournamentConfig.getRank(sAI.user_id),
                            leaderboardEntry2.win,
                            leaderboardEntry2.lose,
                            leaderboardEntry2.played);

        // The FTUE flag is cleared before the match starts.
        MpMainMenuFTUE.instance.IsFTUE = false;
        Debug.LogError("MPFixtureItem : createTeam() : MpMainMenuFTUE.instance.IsFTUE " + MpMainMenuFTUE.instance.IsFTUE);

        loadGame();
    }

    /// <summary>
    /// Returns one PlayerInfo per name, in the same order, each taken from getCopy() on the
    /// AllPlayerData.allPlayerInfos entry for that key. Its prefab path is set to, for example,
    /// "LowEndDev/BlueTeam". A name missing from allPlayerInfos fails at the lookup.
    /// </summary>
    private PlayerInfo[] getYourPLayerInfo(string[] names,string prefabSuffix)
    {
        PlayerInfo[] plyInfos = new PlayerInfo[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            plyInfos[i] = AllPlayerData.allPlayerInfos[names[i]].getCopy();
            plyInfos[i].modelDefinationPrefabName = "LowEndDev/" + prefabSuffix;
        }
        
        return plyInfos;
    }

    /// <summary>
    /// Fills Match.mmd with fixed settings (Easy, full game, 2 overs, the first bowling sequence
    /// and the default over limit) instead of reading the tournament config.
    /// </summary>
    void loadGameTesting()
    {
        Match.mmd.gameMode = GameMode.multiplayer;
        Match.mmd.difficulty = "Easy";
        Match.mmd.gameMode.mode = Mode.FULLGAME;
        Match.mmd.noOfOvers = 2;
        Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[0];
        Match.mmd.overLimitPerBowler = Match.mmd.gameMode.maxOversPerBowler[Match.mmd.gameMode.defaultOverIndex];
        Match.mmd.isMultiplayerMatch = true;
        Match.mmd.mpTournament = mpTournamentConfig;
        Match.mmd.mpMatch = matchData;

        Match.mmd.yourTeam = yourTeam;
        Match.mmd.opponentTeam = oppoTeam;

        Match.mmd.yourTeam.preferredFieldArrangements = sUser.field_arrangement.ToArray();
        Match.mmd.opponentTeam.preferredFieldArrangements = sAI.field_arrangement.ToArray();

        ScreenManager.sm.LoadGameScene("GameSceneG");
    }

    void loadGame()
    {
        SaveMode.instance.isUserPlayingSaveMode = false;
        string[] diffStrings = { "EASY", "MEDIUM", "HARD" };
        Match.mmd.gameMode = GameMode.multiplayer;
        Match.mmd.difficulty = mpTournamentConfig.config.difficulty;
        // The mode is chosen by using config.mode as an index into allowedModes.
        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[mpTournamentConfig.config.mode];
       

        // Overs, bowling sequence and per-bowler over limit all come straight from the tournament
        // config.
        Match.mmd.noOfOvers = mpTournamentConfig.config.no_of_overs;
        Match.mmd.gameMode.bowlingSequence = mpTournamentConfig.config.bowling_seq;

        Match.mmd.overLimitPerBowler = mpTournamentConfig.config.over_limit_per_bowler;
        Match.mmd.isMultiplayerMatch = true;
        Match.mmd.mpTournament = mpTournamentConfig;
        Match.mmd.mpMatch = matchData;

        Match.mmd.yourTeam = yourTeam;
        Match.mmd.opponentTeam = oppoTeam;
        Match.mmd.yourTeam.preferredFieldArrangements = sUser.field_arrangement.ToArray();
        Match.mmd.opponentTeam.preferredFieldArrangements = sAI.field_arrangement.ToArray();
        // The key defaults to 1, so this event fires on the first fixture played and is then
        // switched off by writing 0.
        if(PlayerPrefs.GetInt("First_Multiplayer_Match_Fixture", 1) == 1)
        {
            Adscalls.instance.First_Multiplayer_Match_Fixture(mpTournamentConfig.config, false);
            PlayerPrefs.SetInt("First_Multiplayer_Match_Fixture", 0);
        }

        // The first-match-start event is sent once, and only outside the FTUE. TDMatch_start below
        // is sent on every launch.
        if (!Prefences.p.IsFTUE)
        {
            if (PlayerPrefs.GetInt("First_Mathc_Start", 1) == 1)
            {
                Adscalls.instance.TDFirst_Match_start(Match.mmd.gameMode.mode.ToString(), Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.noOfOvers.ToString(), "Multiplayer", Prefences.p.hasAdvanceBattingControls());
                PlayerPrefs.SetInt("First_Mathc_Start", 0);
            }
        }
        Adscalls.instance.TDMatch_start(Match.mmd.gameMode.mode.ToString(), Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.noOfOvers.ToString(), "Multiplayer", Prefences.p.hasAdvanceBattingControls());

        // The scene loads last, after every Match.mmd field the game scene reads has been set.
        ScreenManager.sm.LoadGameScene("GameSceneG");
    }

    /// <summary>
    /// Builds two fixed test teams and then calls loadGame. It uses TeamStrategyScreen's ordered
    /// batsmen, bowlers and field plans when that screen has batsmanPlayerInfo, and otherwise uses
    /// the local arrays.
    /// </summary>
    void testingTeams()
    {
        for (int i1 = 0; i1 < batsmans.Length; i1++)
        {
            // The first five batting slots take the first five player keys. Slots from index 5 on
            // are written only if some player has bowling ability above 0.7.
            if (i1 < 5)
            {
                batsmans[i1] = AllPlayerData.apd.allplayerInfo[i1].keyName;
            }
            else
            {
                for (int i = 0; i < AllPlayerData.apd.allplayerInfo.Length; i++)
                {
                    if (AllPlayerData.apd.allplayerInfo[i].ability.bowling > 0.7f)
                    {
                        batsmans[i1] = AllPlayerData.apd.allplayerInfo[i1].keyName;
                        break;
                    }
                }
            }
        }

        for (int i1 = 0; i1 < bowlers.Length; i1++)
        {
            for (int i = 0; i < AllPlayerData.apd.allplayerInfo.Length; i++)
            {
                if (AllPlayerData.apd.allplayerInfo[i].ability.bowling > 0.7f)
                {
                    bowlers[i1] = AllPlayerData.apd.allplayerInfo[i1].keyName;
                    break;
                }
            }

            // Field plans become 5 through 10 for the six bowling slots.
            fieldArrangements[i1] = i1 + 5;
        }

        if (TeamStrategyScreen.instance.batsmanPlayerInfo != null)
        {
            YourRosterPLayerInfos = getYourPLayerInfo(TeamStrategyScreen.instance.orderedBatsmans, "BlueTeam");
            aiRosterPLayerInfos = getYourPLayerInfo(TeamStrategyScreen.instance.orderedBatsmans, "RedTeam");

            fieldArrangements = TeamStrategyScreen.instance.fieldPlans;
            string s1 = "CALYPSO SMASHERS";
            string s2 = "CAPE TOWN KINGS";
            // Substring(0, 3) on the full name gives the short name, for example "CAL".
            yourTeam = new Team(s1.Substring(0, 3), "CALYPSO SMASHERS", YourRosterPLayerInfos, TeamStrategyScreen.instance.orderedBowlers, MPLeaderBoardScreen.instance.tempSprite, MPLeaderBoardScreen.instance.tempSprite, 2, 1, 5, 10, 15);
            oppoTeam = new Team(s2.Substring(0, 3), "CAPE TOWN KINGS", aiRosterPLayerInfos, TeamStrategyScreen.instance.orderedBowlers, MPLeaderBoardScreen.instance.tempSprite, MPLeaderBoardScreen.instance.tempSprite, 2, 1, 5, 10, 15);
        }
        else
        {
            YourRosterPLayerInfos = getYourPLayerInfo(batsmans, "BlueTeam");
            aiRosterPLayerInfos = getYourPLayerInfo(batsmans, "RedTeam");

            string s1 = "CALYPSO SMASHERS";
            string s2 = "CAPE TOWN KINGS";
            yourTeam = new Team(s1.Substring(0, 3), "CALYPSO SMASHERS", YourRosterPLayerInfos, bowlers, MPLeaderBoardScreen.instance.tempSprite, MPLeaderBoardScreen.instance.tempSprite, 2, 1, 5, 10, 15);
            oppoTeam = new Team(s2.Substring(0, 3), "CAPE TOWN KINGS", aiRosterPLayerInfos, bowlers, MPLeaderBoardScreen.instance.tempSprite, MPLeaderBoardScreen.instance.tempSprite, 2, 1, 5, 10, 15);

        }

        loadGame();
    }
}
