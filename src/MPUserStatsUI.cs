/*
 * Shows the player's multiplayer statistics panel. show opens the panel and calls fetchUserStats,
 * which requests stats, sets the wallet text and draws any stats cached under "User.Stats". It
 * also draws the current profile and subscribes to profile updates for the team name and logo.
 * When the server result arrives, setHistoryData redraws through setData and re-caches it, and
 * hide unsubscribes. setData stores values in the public fields via getMPUserStats and then writes
 * them into fixed-position Text arrays.
 */
using System.Collections.Generic;
using Nakama;
using UnityEngine;
using UnityEngine.UI;

public class MPUserStatsUI : MonoBehaviour
{
    public static MPUserStatsUI instance;

    public Image mpTeamLogo;
    public Text currentWalletText;
    public Text teamNameText;
    /// <summary>
    /// Needs at least as many entries as recent_form has results, because setRecentFormText indexes
    /// one Text per result.
    /// </summary>
    public Text[] recentFormText;
    private string mpUTeamLogoName;
    public GameObject panelGO;

    [Header("Text VAriable")]
    public Text[] subTopBarText;
    public Text[] midPanelText;
    public Text[] bottomBarText;

    [Header("Sub Top Bar")]
    public string mpUTeamName;
    public int totalWinCoins;

    [Header("Mid Bar")]
    public string gamesWon;
    public string winPercents;
    public string tournamentsWin;
    public int winningStreak;
    public List<string> recentForms;

    [Header("Bottom Bar")]
    public int noOf4s;
    public int noOf6s;
    public int noOf50s;
    public int noOf100s;
    public int noOfWkts;
    private string[] newArray;
    private void Awake()
    {
        instance = this;
    }

    private void setHistoryData(UserHistory uHistory)
    {
        // A null history returns before caching, so any existing "User.Stats" entry is left as it
        // was.
        if (uHistory == null)
        {
            //hack as historty has null when new user profile gets create
            return;
        }
        else
        {
            setData(uHistory);
            Debug.Log("  << History >>>" + uHistory.stats.no_of_6s);
        }
        
        PlayerPrefs.SetString("User.Stats", JsonUtility.ToJson(uHistory));
    }

    public void show()
    {
        // Hiding first unsubscribes the profile handler, so opening the panel twice does not
        // attach fetchLocalUserProfile twice.
        if (panelGO.activeSelf == true)
        {
            hide();
        }

        panelGO.SetActive(true);
        instance.fetchUserStats();
        // Draws the profile held now, then subscribes so the result of fetchUserProfile redraws
        // it.
        fetchLocalUserProfile(NkSessionMgr.mgr.profile);
        NkSessionMgr.mgr.profile.onUpdate += fetchLocalUserProfile;
        NkSessionMgr.mgr.fetchUserProfile();
    }

    public void hide()
    {
        NkSessionMgr.mgr.profile.onUpdate -= fetchLocalUserProfile;

        // Requires LoadMPDashBoardScreen.instance to exist.
        if (LoadMPDashBoardScreen.instance.gameObject.activeSelf)
        {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
        panelGO.SetActive(false);
    }

    public void closeButton()
    {
        hide();
    }

    public void fetchUserStats()
    {
        DataStorage.fetchUserStats(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, setHistoryData, handleError);
       
        setCurrentWalletText();
        showCachedHistory();
    }

    private void setData(UserHistory uHistory)
    {
        Debug.Log(uHistory.stats.no_of_4s + " " + uHistory.stats.no_of_6s + "  " + uHistory.stats.no_of_wkts);
        // The win percent uses integer division and is truncated; 0 games played gives 0 rather
        // than dividing by zero. Example: 7 won of 9 played gives 700 / 9 = 77, shown as "77%".
        getMPUserStats(uHistory.stats.total_winnings, uHistory.stats.games_won.ToString(), (uHistory.stats.total_games_played == 0 ? 0 : uHistory.stats.games_won * 100 / uHistory.stats.total_games_played) + "%", uHistory.stats.tournaments_won.ToString(), uHistory.stats.winning_streak, uHistory.stats.recent_form == null ? null : new List<string>(uHistory.stats.recent_form), uHistory.stats.no_of_4s, uHistory.stats.no_of_6s, uHistory.stats.no_of_50s, uHistory.stats.no_of_100s, uHistory.stats.no_of_wkts);

        // mpUTeamName comes from the profile callback, so this shows whichever name was last
        // received.
        setTopBarTexts(mpUTeamName, totalWinCoins.ToString());
        setMidPanelTexts(gamesWon, winPercents, tournamentsWin, winningStreak.ToString());
        
        // A null recent form leaves the previously shown letters in place.
        if(recentForms != null)
        {
            setRecentFormText(recentForms.ToArray());
        }

        setBottomBarTexts(noOf4s, noOf6s, noOf50s, noOf100s, noOfWkts);
    }

    private void fetchLocalUserProfile(LocalUserProfile lup)
    {
        mpTeamLogo.overrideSprite = LogoUtil.getLogo(lup.team_logo);
        teamNameText.text = lup.team_name;
        mpUTeamName = lup.team_name;
    }

    private void showCachedHistory()
    {
        if (PlayerPrefs.HasKey("User.Stats"))
        {
            UserHistory pU = JsonUtility.FromJson<UserHistory>(PlayerPrefs.GetString("User.Stats"));
            setData(pU);
        }
    }

    private void handleError(INError error)
    {
        Debug.Log("MPlayerStatsUI:handleError()>>    " + error.Message);
    }

    private void setCurrentWalletText()
    {
        currentWalletText.text = MPWallet.instance._fetchMPWallet.walletValue;
    }

    /// <summary>
    /// L is red, W green and T black; any other letter updates the text but keeps the Text's
    /// previous colour.
    /// </summary>
    private void setRecentFormText(params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            Color32 clr;
            if (texts[i] == "L")
            {
                clr = new Color32(255, 0, 0, 255);
                recentFormText[i].color = clr;

            }
            else if (texts[i] == "W")
            {
                clr = new Color32(0, 128, 0, 255);
                recentFormText[i].color = clr;
            }
            else if (texts[i] == "T")
            {
                clr = new Color32(0, 0, 0, 255);
                recentFormText[i].color = clr;
            }

            recentFormText[i].text = texts[i];
        }
    }

    private void setTopBarTexts(params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            subTopBarText[i].text = texts[i];
        }
    }

    private void setMidPanelTexts(params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            midPanelText[i].text = texts[i];
        }
    }

    private void setBottomBarTexts(params int[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            bottomBarText[i].text = texts[i].ToString();
        }
    }

    private void setMpTeamNameText()
    {
        teamNameText.text = setTeamName();
    }

    /// <summary>
    /// Only assigns the fields; nothing appears until the caller runs the set*Texts methods, as
    /// setData does.
    /// </summary>
    public void getMPUserStats(int totalWinCoins, string gamesWon, string winPer, string tWins, int wStreak, List<string> recentForms, int noof4s, int noof6s, int noof50s, int noof100s, int nofWkts)
    {
        this.totalWinCoins = totalWinCoins;
        this.gamesWon = gamesWon;
        winPercents = winPer;
        tournamentsWin = tWins;
        winningStreak = wStreak;
        this.recentForms = recentForms;
        noOf4s = noof4s;
        noOf6s = noof6s;
        noOf50s = noof50s;
        noOf100s = noof100s;
        noOfWkts = nofWkts;
    }

    /// <summary>
    /// Returns the team name last received from the profile; it assigns nothing.
    /// </summary>
    public string setTeamName()
    {
        return mpUTeamName;
    }
    public string setTeamLogoName()
    {
        return mpUTeamLogoName;
    }
}
