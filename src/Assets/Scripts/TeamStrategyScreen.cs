/*
 * Runs the multiplayer team-strategy screen, which shows the batting order, the bowling order and
 * the field plan for each bowler. Each of the three other setData overloads ends in the array
 * overload, which hands the players to orderedData and keeps copies. setData() fetches the stored
 * strategy from DataStorage, caches it in PlayerPrefs and maps its IDs through AllPlayerData.
 * nextBtn reads the order back from orderedData. It then uploads a team logo first if the profile
 * has none, or closes the screen and shows the dashboard. During the FTUE it also opens match
 * settings, and backBtn returns to team editing only when the screen was opened from team
 * selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamStrategyScreen : MonoBehaviour {
    public static TeamStrategyScreen instance;
    public GameObject fieldSelectionGO;

    public ROLItemDataHandler orderedData;

    [HideInInspector]
    public int selectedBowlerIndex;
    [HideInInspector]
    public ROLBowlerItem selectedBowler;

    public PlayerInfo[] batsmanPlayerInfo;
    public PlayerInfo[] bowlerPlayerInfo;

    public string[] orderedBatsmans;
    public string[] orderedBowlers;

    public int[] fieldPlans;


    public string teamLogoToSet;


    [Header("FTUE Elements")]
    public GameObject ftueBG;

    public Transform ftueParentLeft;
    public Transform ftueParentRight;
    public Transform myParentTransform;

    public GameObject batsmanReOrderPanelGO;
    public GameObject bowlersReOrderPanelGO;
    public GameObject confirmTeamGO;

    public GameObject backButtonGO;

    public bool showFromTeamSelection;



    // Use this for initialization
    void Awake()
    {

        instance = this;
    }

    // Use this for initialization
    void Start () {
        fieldSelectionGO.SetActive(true);
    }

    public void show(string teamLogoToSet = "LOGO 1",bool showFromTeamSelection = false)
    {
        Debug.Log("TeamStrategyScreen :: show(" + teamLogoToSet + ")");
        this.gameObject.SetActive(true);
        fieldSelectionGO.SetActive(true);
        // Both values are stored for later: the logo is used by nextBtn and the flag by backBtn.
        this.teamLogoToSet = teamLogoToSet;
        this.showFromTeamSelection = showFromTeamSelection;



        // The back button is hidden during the FTUE and shown at all other times.
        if (MpMainMenuFTUE.instance.IsFTUE)
        {
            backButtonGO.SetActive(false);
        }
        else
        {
            backButtonGO.SetActive(true);
        }
    }

    public void setData(System.Collections.Generic.List<PlayerInfo> playerInfos) {

        Debug.Log("TeamStrategyScreen :: setData(playerinfos)");

        if (playerInfos != null)
        {
            List<PlayerInfo> bowlersInfo = new List<PlayerInfo>();
            foreach (PlayerInfo playerInfo in playerInfos)
            {
                // Role strings must match exactly, and all-rounders are counted as bowlers too.
                if (playerInfo.role == "BOWLER" || playerInfo.role == "ALL_ROUNDER")
                {
                    bowlersInfo.Add(playerInfo);
                }
            }
            int[] fieldArrangements = new int[bowlersInfo.Count];
            for (int i = 0; i < bowlersInfo.Count; i++)
            {
                // Gives each bowler a default field plan starting at 5; for example, three bowlers
                // get 5, 6 and 7.
                fieldArrangements[i] = i + 5;
            }
            setData(playerInfos.ToArray(), bowlersInfo.ToArray(), fieldArrangements);
        }
    }

    /// <summary>
    /// Builds the batsmen and the bowling order from the stored strategy and previews them
    /// </summary>
    /// <param name="teamStartegy"> The stored strategy holding the team, the bowling order and the field arrangement</param>
    public void setData(Strategy teamStartegy)
    {
        Debug.Log("TeamStrategyScreen :: setData(" + JsonUtility.ToJson(teamStartegy) + ")");
        PlayerInfo[] batsmenInfo = new PlayerInfo[teamStartegy.team.Count];
        PlayerInfo[] bowlers_order = new PlayerInfo[teamStartegy.bowling_order.Count];
        for (int i = 0; i < teamStartegy.team.Count; i++)
        {
            // Team and bowling_order entries are keys into AllPlayerData.allPlayerInfos, and the
            // order of the lists is kept.
            batsmenInfo[i] = AllPlayerData.allPlayerInfos[teamStartegy.team[i]];
        }

        for(int j=0;j< teamStartegy.bowling_order.Count; j++)
        {
            bowlers_order[j] = AllPlayerData.allPlayerInfos[teamStartegy.bowling_order[j]];
        }
        setData(batsmenInfo, bowlers_order, teamStartegy.field_arrangement.ToArray());
    }

    public void setData()
    {
        Debug.Log("TeamStrategyScreen :: setData()");
        // The fetch is asynchronous; a null strategy does nothing and an error is only logged.
        DataStorage.fetchTeamAndStrategy(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId,
           (teamStratergy) =>
           {//on Get
               if (teamStratergy != null)
               {
                   PlayerPrefs.SetString("User.Stratergy", JsonUtility.ToJson(teamStratergy.ToString()));
                   setData(teamStratergy);
               }
           }, (error) =>
           {
               Debug.LogError("Error " + error.Message);
           });
    }



    /// <summary>
    /// the method sets the date onto the player info and previews them
    /// </summary>
    /// <param name="playerInfos"></param>
    /// <param name="bowlersInfos"></param>
    /// <param name="fieldArrangements"></param>
    public void setData(PlayerInfo[] playerInfos, PlayerInfo[] bowlersInfos, int[] fieldArrangements) {
        Debug.Log("TeamStrategyScreen :: setData(,,)");
        // orderedData receives the players and plans before the arrays are kept on this screen.
        orderedData.setROLPlayerProfileBatsMan(playerInfos);
        orderedData.setROLPlayerProfileBowler(bowlersInfos, fieldArrangements);
        this.batsmanPlayerInfo = playerInfos;
        this.bowlerPlayerInfo = bowlersInfos;
    }

    #region Button Methodss 

    public void backBtn()
    {
        
            
            
        Debug.Log("TeamStrategyScreen :: backBtn()");
        if (showFromTeamSelection)
        {
            // Opens a team selector instance for editing and records the edit-team screen as
            // current.
            InstantiateMpTeamSelector.instance.InstantiatePrefab().show_ForEdit();
            MpModeScreen.instance.currentScreen = screenName.E_TEAM;

        }
        Debug.Log(MpModeScreen.instance.currentScreen);
       
    

        // The screen hides whether or not it was opened from team selection.
        this.gameObject.SetActive(false);

    }

    public void nextBtn()
    {
        Debug.Log("TeamStrategyScreen :: nextBtn()");
        // Reads the order back from orderedData before the screen hides.
        orderedData.getPlayersOrder();
        MpModeScreen.instance.currentScreen = screenName.NONE;
        // With no logo on the profile, the screen only hides and the dashboard only opens after a
        // successful logo update; on failure it stays open and only logs.
        if (string.IsNullOrEmpty(NkSessionMgr.mgr.profile.team_logo))
        {
            DataStorage.updateTeamLogo(NkSessionMgr.mgr._client, teamLogoToSet,
                (success) =>
                {
                    if (success)
                    {
                        Debug.Log("logoUpdated");
                        this.gameObject.SetActive(false);
                        NkSessionMgr.mgr.fetchUserProfile();
                        if(LoadMPDashBoardScreen.instance != null)
                        {
                            LoadMPDashBoardScreen.instance.show();
                            // The stored key defaults to 1 and is set to 0 after the event is
                            // sent, so the event fires only once while that key stays stored.
                            if (PlayerPrefs.GetInt("First_Multiplayer_Build_Strategy", 1) == 1)
                            {
                                Adscalls.instance.TDFirst_Multiplayer_Build_Strategy(true, true, true);
                                PlayerPrefs.SetInt("First_Multiplayer_Build_Strategy", 0);
                            }
                        }
                    }
                },
                (err) =>
                {
                    Debug.Log("Error" + err.Message);
                });
        }
        else
        {
            this.gameObject.SetActive(false);
            if (LoadMPDashBoardScreen.instance != null)
            {
                LoadMPDashBoardScreen.instance.show();
            }
        }
        // Runs right after the logo request starts, without waiting for it to complete.
        if (MpMainMenuFTUE.instance.IsFTUE)
        {
            MpMainMenuFTUE.instance.IsFTUE = false;
            InstantiateMpMatchSettings.instance.InstantiatePrefab().show();
            MpModeScreen.instance.currentScreen = screenName.M_SETTING;
        }





    }

    public void showFieldSelection(int index)
    {
        Debug.Log("TeamStrategyScreen :: showFieldSelection()");
        FieldViewMainMenu.instance.showFieldRadar(index);
    }

    #endregion
}
