/*
 * Shows one tournament in two tabs, a standings table and a fixture list, filled into fixed pools
 * of prebuilt row objects. show records the tournament, registers everyUpdate with ServerTime and
 * computes the time left. everyUpdate counts that time down and feeds the timer, and closePanel
 * deregisters it and returns to the dashboard. When the tournament has ended and matches were
 * played, a win panel reports the player's rank and prize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MPLeaderBoardScreen : MonoBehaviour {
    public static MPLeaderBoardScreen instance;

    [HeaderAttribute("Panels")]
    public GameObject leaderBoardPanel;
    public GameObject fixturesPanel;

    [HeaderAttribute("Texts")]
    public Text totalPrizeText;
    public Text mainHeading;

    [HeaderAttribute("LeaderBoard Items")]
    public GameObject[] allILeaderBoardItems;

    [HeaderAttribute("LeaderBoard Items")]
    public GameObject[] allFixturesItems;

    [HeaderAttribute("Timer Panel")]
    public TimerUI timerUI;

    [HeaderAttribute("Buttons GameObject")]
    public GameObject leaderBoardActiveBtnGO;
    public GameObject leaderBoardInActiveBtnGO;
    public GameObject fixtureActiveBtnGO;
    public GameObject fixtureInActiveBtnGO;

    [HeaderAttribute("Win Panel")]
    public GameObject winPanel;
    public Text yourRankText;
    public Text winningPrizeText;

    [HeaderAttribute("FTUE Elements")]
    public GameObject ftueBG;
    public Transform ftueParent;
    public GameObject ftueFixtureItem;

    /// <summary>
    /// Milliseconds until the tournament ends, as computed by getTimeLeft; negative once it has
    /// ended.
    /// </summary>
    public long timeLeft;

    private bool onlyOnce;
    private System.TimeSpan leftTimeSpan;

    public Sprite tempSprite;

    private MpTournament mpTournamentData;

    /// <summary>
    /// The current user's matches first, then everyone else's; rebuilt on each visit to the
    /// fixtures tab.
    /// </summary>
    private List<MpMatch> finalMatches;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Marks the leaderboard as the dashboard's current screen so Escape closes it. tabNumber 0
    /// opens standings and 1 opens fixtures; other values leave the tabs as they were.
    /// </summary>
    public void show(MpTournament mpTournament, int tabNumber) {
        LoadMPDashBoardScreen.instance.currentScreen = screenNames.LEADERBOARD;
        mpTournamentData = mpTournament;
        this.gameObject.SetActive(true);
        ServerTime.instance.registerForUpdate(everyUpdate);
        totalPrizeText.text = "TOTAL PRIZE: " + mpTournamentData.config.total_pot.ToString();
        mainHeading.text = mpTournamentData.config.name.ToUpper();
        // Must run before the tabs are filled, because it sets timeLeft, which setLeaderBoardData
        // reads.
        showTimer();
        if(tabNumber == 0) {
            leaderBoardBtn();
        } else if(tabNumber == 1) {
            fixtureBtn();
        }
    }

    /// <summary>
    /// Deregisters first so ServerTime stops calling everyUpdate on the hidden screen.
    /// </summary>
    public void closePanel() {
        deregister();
        this.gameObject.SetActive(false);
        timerUI.transform.gameObject.SetActive(false);
        LoadMPDashBoardScreen.instance.show();
    }

    /// <summary>
    /// Swaps the active and inactive tab button objects to mark the selected tab, then refreshes
    /// its rows.
    /// </summary>
    public void leaderBoardBtn() {
        leaderBoardPanel.SetActive(true);
        fixturesPanel.SetActive(false);
        leaderBoardActiveBtnGO.SetActive(true);
        leaderBoardInActiveBtnGO.SetActive(false);
        fixtureActiveBtnGO.SetActive(false);
        fixtureInActiveBtnGO.SetActive(true);
        setLeaderBoardData();
    }

    public void fixtureBtn() {
        leaderBoardPanel.SetActive(false);
        fixturesPanel.SetActive(true);
        leaderBoardActiveBtnGO.SetActive(false);
        leaderBoardInActiveBtnGO.SetActive(true);
        fixtureActiveBtnGO.SetActive(true);
        fixtureInActiveBtnGO.SetActive(false);
        setFixtureData();
    }

    private void setLeaderBoardData() {
        // Rows beyond the leaderboard size are hidden; with 8 rows and 5 entries, rows 0 to 4 show
        // and rows 5 to 7 hide.
        for(int i = 0; i < allILeaderBoardItems.Length; i++) {
            if(i < mpTournamentData.leaderboard.Count) {
                allILeaderBoardItems[i].SetActive(true);
            } else {
                allILeaderBoardItems[i].SetActive(false);
            }
        }
        // A tournament that has ended with no match played shows ranks, names and logos but dashes
        // for every figure.
        if(timeLeft < 0 && !mpTournamentData.isAnyMatchPlayed()) {
            // Reads the row pool and winning_amount by leaderboard position, so both need at least
            // as many entries as the leaderboard.
            for(int i = 0; i < mpTournamentData.leaderboard.Count; i++) {
                if(allILeaderBoardItems[i] != null) {
                    allILeaderBoardItems[i].GetComponent<MPLeaderBoardItem>().setData(i + 1, mpTournamentData.leaderboard[i], mpTournamentData.config.winning_amount[i], getTeamName(mpTournamentData.leaderboard[i].user_id), getTeamLogo(mpTournamentData.leaderboard[i].user_id), true);
                }
            }
        } else {
            for(int i = 0; i < mpTournamentData.leaderboard.Count; i++) {
                if(allILeaderBoardItems[i] != null) {
                    allILeaderBoardItems[i].GetComponent<MPLeaderBoardItem>().setData(i + 1, mpTournamentData.leaderboard[i], mpTournamentData.config.winning_amount[i], getTeamName(mpTournamentData.leaderboard[i].user_id), getTeamLogo(mpTournamentData.leaderboard[i].user_id), false);
                }
            }
        }
    }

    /// <summary>
    /// Orders fixtures in three passes: the user's matches whose match_type is not "normal", then
    /// the user's "normal" ones, then all other users' matches in their original order. For
    /// example, [A other user, B mine normal, C mine other type] becomes [C, B, A].
    /// </summary>
    private void setFixtureData() {
        finalMatches = new List<MpMatch>();
        for(int i = 0; i < mpTournamentData.matches.Count; i++) {
            if(mpTournamentData.matches[i].user_id == NkSessionMgr.mgr.userId && (mpTournamentData.matches[i].match_type != "normal")) {
                finalMatches.Add(mpTournamentData.matches[i]);
            }
        }
        for(int i = 0; i < mpTournamentData.matches.Count; i++) {
            if(mpTournamentData.matches[i].user_id == NkSessionMgr.mgr.userId && (mpTournamentData.matches[i].match_type == "normal")) {
                finalMatches.Add(mpTournamentData.matches[i]);
            }
        }
        for(int i = 0; i < mpTournamentData.matches.Count; i++) {
            if(mpTournamentData.matches[i].user_id == NkSessionMgr.mgr.userId) {
                continue;
            }
            finalMatches.Add(mpTournamentData.matches[i]);
        }
        // Shows one pooled item per ordered match and hides the rest.
        for(int i = 0; i < allFixturesItems.Length; i++) {
            if(i < finalMatches.Count) {
                allFixturesItems[i].SetActive(true);
            } else {
                allFixturesItems[i].SetActive(false);
            }
        }
        for(int i = 0; i < finalMatches.Count; i++) {
            if(allFixturesItems[i] != null) {
                allFixturesItems[i].GetComponent<MPFixtureItem>().setData(i + 1, mpTournamentData, finalMatches[i], getTeamName(finalMatches[i].user_id), getTeamName(finalMatches[i].ai_id), getTeamLogo(finalMatches[i].user_id), getTeamLogo(finalMatches[i].ai_id));
            }
        }
        // Tells the tutorial that the fixtures are now visible.
        MpMainMenuFTUE.instance.showFixture();
    }

    /// <summary>
    /// Copies the first ordered fixture into the tutorial item, so setFixtureData must already have
    /// run and produced at least one match.
    /// </summary>
    public void setFtueFixtureItemData() {
        ftueFixtureItem.SetActive(true);
        ftueFixtureItem.GetComponent<MPFixtureItem>().setData(1, mpTournamentData, finalMatches[0], getTeamName(finalMatches[0].user_id), getTeamName(finalMatches[0].ai_id), getTeamLogo(finalMatches[0].user_id), getTeamLogo(finalMatches[0].ai_id));
    }

    /// <summary>
    /// Scans the whole leaderboard for the current user; if the user is absent, the rank and prize
    /// texts keep their earlier values.
    /// </summary>
    private void showWinPanel() {
        winPanel.SetActive(true);
        for(int i = 0; i < (mpTournamentData.leaderboard.Count); i++) {
            if(mpTournamentData.leaderboard[i].user_id == NkSessionMgr.mgr.userId) {
                yourRankText.text = (i + 1).ToString();
                winningPrizeText.text = mpTournamentData.config.winning_amount[i].ToString();
            }
        }
    }
    public void hideWinPanel() {
        winPanel.SetActive(false);
    }

    /// <summary>
    /// Both lookups go through the tournament's strategy for the user, so they need the tournament
    /// that show stores.
    /// </summary>
    public Sprite getTeamLogo(string user_id) {
        return LogoUtil.getLogo(mpTournamentData.getStrategy(user_id).team_logo);
    }

    private string getTeamName(string user_id) {
        return mpTournamentData.getStrategy(user_id).team_name;
    }



    /// <summary>
    /// An ended tournament hides the timer and shows the win panel only if some match was played;
    /// otherwise setLeaderBoardData shows dashes.
    /// </summary>
    private void showTimer() {
        timeLeft = getTimeLeft(mpTournamentData.ends_at, ServerTime.instance.serverTimeEpoc);
        if(timeLeft < 0) {
            timerUI.transform.gameObject.SetActive(false);
            if(mpTournamentData.isAnyMatchPlayed()) {
                showWinPanel();
            }
            return;
        } else {
            timerUI.transform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Takes 1000 ms off per call, which counts seconds if ServerTime calls it once a second.
    /// TimeSpan ticks are 100 ns, so milliseconds are multiplied by 10000; 90000 ms shows as 1:30.
    /// </summary>
    public void everyUpdate() {
        if(timeLeft > 0) {
            timeLeft -= 1000;
            leftTimeSpan = new System.TimeSpan(timeLeft * 10000L);
            timerUI.refreshBreakTimeUI(leftTimeSpan);
        } else {
            timerUI.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ends_at is multiplied by 1000 to match the millisecond server clock; ends_at 1000 and server
    /// time 999000 leave 1000 ms.
    /// </summary>
    long getTimeLeft(long ends_at, long server_time) {
        return (ends_at * 1000) - server_time;
    }

    /// <summary>
    /// On resume, timeLeft is recomputed from the server clock, so the countdown catches up with
    /// the time spent paused instead of continuing from the old value.
    /// </summary>
    void OnApplicationPause(bool isPaused) {
        if(isPaused == false) {
            timeLeft = getTimeLeft(mpTournamentData.ends_at, ServerTime.instance.serverTimeEpoc);
        }
    }

    void deregister() {
        // Must match the registration in show; it stops the timer updates once the panel closes.
        ServerTime.instance.deRegisterForUpdate(everyUpdate);
    }
}
