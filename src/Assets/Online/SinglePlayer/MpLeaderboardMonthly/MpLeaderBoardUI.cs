/*
 * Drives a leaderboard panel with daily, weekly and monthly tabs. Each tab handler selects its
 * tab, hides the pooled rows, resets the player's own rank row and sets the reward image. It then
 * unregisters all three countdown callbacks from ServerTime and registers one again only if the
 * campaign config has an entry for that tab's frequency. Last, it fetches board and player data
 * through DataStorage.fetchLeaderboard. The success callbacks check tab.index, so a response for a
 * tab the user has left is dropped. Awake must run before any handler, because it captures the
 * fallback sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nakama;
using UnityEngine.UI;
using System;
using System.Globalization;
using UnityEngine.Events;

public class MpLeaderBoardUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static MpLeaderBoardUI instance;
    //Image
    [Header("Image")]
    public Image rewardImg;

    //MpLeaderboardElement Items
    [Header("MpLeaderboardElement Items")]
    public MpLeaderboardElement leaderBoarditem;
    /// <summary>
    /// Row for the current user: clearUserData puts placeholders in it and setDataUser fills it
    /// once player data arrives.
    /// </summary>
    public MpLeaderboardElement yourRankItem;
    //All Data Items
    [Header("All Data Items")]
    public List<MpLeaderboardElement> items = new List<MpLeaderboardElement>();

    //GameObject
    [Header("GameObject")]
    public GameObject loadingGO;

    //Tab
    [Header("Tab")]
    public Tabs tab;

    /// <summary>
    /// The board most recently applied to the rows; it is replaced only when the active tab's fetch
    /// succeeds.
    /// </summary>
    public MpLeaderboard leaderboardData;
    public LBPlayer playerData;
    public int count;

    /// <summary>
    /// Captured from rewardImg in Awake; restored whenever a reward URL is empty or its download
    /// fails.
    /// </summary>
    public Sprite defaultSprite;

    /// <summary>
    /// Shown when the daily or monthly board id is empty; every fetch callback hides it again.
    /// </summary>
    public GameObject noTournamentGO;

    //Timer
    [Header("Timer")]
    public TimerUI dailyTimer;
    public TimerUI weeklyTimer;
    public TimerUI monthlyTimer;
    /// <summary>
    /// Container for the three timers. The show*Timer methods toggle it while they scan the
    /// campaign config.
    /// </summary>
    public GameObject timerGO;

    public bool refreshMenuUI;

    /// <summary>
    /// Start and end of each tab's campaign, parsed from the config. Only the end dates feed the
    /// countdowns.
    /// </summary>
    DateTime startDateD;
    DateTime endDateD;
    DateTime startDateW;
    DateTime endDateW;
    DateTime startDateM;
    DateTime endDateM;


    private void Awake()
    {
        // Read before any download replaces rewardImg.sprite, so the fallback is the image
        // assigned in the scene.
        defaultSprite = rewardImg.sprite;
        instance = this;
    }



    /// <summary>
    /// The panel opens on the daily tab.
    /// </summary>
    public void initializeItems()
    {
        dailyLeaderboard();
    }

    public void dailyLeaderboard()
    {
        tab.Tapped(0);
        // Hides every pooled row, so rows from the previous tab don't show while the fetch is
        // pending.
        generateView(0);
        clearUserData();
        Debug.Log("dailyLeaderboard Btn Click " + RewardsUrl.dailyRewardImageStr + " LB ID " + NakamaManager.Daily_Based_LB);
        if (!string.IsNullOrEmpty(RewardsUrl.dailyRewardImageStr))
        {
            setRewardImage(RewardsUrl.dailyRewardImageStr);
        }
        else
        {
            rewardImg.sprite = defaultSprite;
        }

        // Stops the countdowns of all tabs before this tab's countdown is registered below, so a
        // previously selected tab's timer stops refreshing.
        deregisterD(); deregisterW(); deregisterM();
        showDailyLeaderboardTimer();
        // With no board id, the no-tournament panel is shown and no fetch is made; the timer and
        // reward image above are still set.
        if (string.IsNullOrEmpty(NakamaManager.Daily_Based_LB))
        {
            Debug.Log("NakamaManager.Daily_Based_LB is Null and empty");
            noTournamentGO.SetActive(true);

            return;
        }

        DataStorage.fetchLeaderboard(NkSessionMgr.mgr._client, NakamaManager.Daily_Based_LB, data =>
        {
            // Drops the result if the user has switched to another tab before the response
            // arrived.
            if (tab.index == 0)
            {
                leaderboardData = data;
                noTournamentGO.SetActive(false);
                // Grows the pool first, because setDataAll indexes items directly by player
                // position.
                generateView(leaderboardData.LbPlayers.Count);
                setDataAll(leaderboardData);
            }
            Debug.LogError("FETCHED DAILY LEADERBOARD DATA");
        },
            pData =>
            {
                if (tab.index == 0)
                {
                    playerData = pData;
                    setDataUser(playerData);
                    noTournamentGO.SetActive(false);
                }
                // Logged outside the guard, so it prints playerData as stored, which keeps its
                // earlier value when the guard fails.
                Debug.LogError("FETCHED DAILY LEADERBOARD PLAYER DATA..." + playerData.rank);
            },
            error =>
            {
                Debug.LogError("CAN'T FETCH DAILY LEADERBOARD DATA..." + error);
                // The error path has no tab.index guard, so it always hides noTournamentGO,
                // whichever tab is open.
                handleError(error);
                noTournamentGO.SetActive(false);
            });
    }

    /// <summary>
    /// Same flow as dailyLeaderboard, for tab 1 and the weekly board.
    /// </summary>
    public void weeklyLeaderboard()
    {
        tab.Tapped(1);
        generateView(0);
        clearUserData();
        Debug.Log("weeklyLeaderboard Btn Click" + RewardsUrl.weeklyRewardImageStr + " LB ID " + NakamaManager.Weekly_Based_LB);
        if (!string.IsNullOrEmpty(RewardsUrl.weeklyRewardImageStr))
        {
            setRewardImage(RewardsUrl.weeklyRewardImageStr);
        }
        else
        {
            rewardImg.sprite = defaultSprite;
        }

        deregisterD(); deregisterW(); deregisterM();
        showWeeklyLeaderboardTimer();
        // With no weekly board id, the handler returns before fetching and leaves noTournamentGO
        // as it was.
        if (string.IsNullOrEmpty(NakamaManager.Weekly_Based_LB))
        {
            Debug.Log("NakamaManager.Weekly_Based_LB is Null and empty");

            return;
        }
        DataStorage.fetchLeaderboard(NkSessionMgr.mgr._client,
           NakamaManager.Weekly_Based_LB, data =>
           {
               if (tab.index == 1)
               {
                   leaderboardData = data;
                   generateView(leaderboardData.LbPlayers.Count);
                   setDataAll(leaderboardData);
                   noTournamentGO.SetActive(false);
               }
           },
           pData =>
           {
               if (tab.index == 1)
               {
                   playerData = pData;
                   noTournamentGO.SetActive(false);
                   setDataUser(playerData);
               }
           },
           error =>
           {
               Debug.LogError("CAN'T FETCH WEEKLY LEADERBOARD DATA..." + error);
               handleError(error);
               noTournamentGO.SetActive(false);
           });
    }


    /// <summary>
    /// Same flow as dailyLeaderboard, for tab 2 and the monthly board.
    /// </summary>
    public void monthlyLeadeboard()
    {
        tab.Tapped(2);
        generateView(0);
        clearUserData();
        Debug.Log("monthlyLeadeboard Btn Click" + RewardsUrl.monthlyRewardImageStr + " LB ID " + NakamaManager.Monthly_Based_LB);
        if (!string.IsNullOrEmpty(RewardsUrl.monthlyRewardImageStr))
        {
            setRewardImage(RewardsUrl.monthlyRewardImageStr);
        }
        else
        {
            rewardImg.sprite = defaultSprite;
        }
        deregisterD(); deregisterW(); deregisterM();
        showMonthlyLeaderboardTimer();
        if (string.IsNullOrEmpty(NakamaManager.Monthly_Based_LB))
        {
            Debug.Log("NakamaManager.Monthly_Based_LB is Null and empty");
            noTournamentGO.SetActive(true);

            return;
        }

        DataStorage.fetchLeaderboard(NkSessionMgr.mgr._client,
        NakamaManager.Monthly_Based_LB, data =>
        {
            if (tab.index == 2)
            {
                leaderboardData = data;
                noTournamentGO.SetActive(false);
                generateView(leaderboardData.LbPlayers.Count);
                setDataAll(leaderboardData);
            }
        },
        pData =>
        {
            if (tab.index == 2)
            {
                playerData = pData;
                noTournamentGO.SetActive(false);
                setDataUser(playerData);
            }
        },
        error =>
        {
            Debug.LogError("CAN'T FETCH MONTHLY LEADERBOARD DATA..." + error);
            handleError(error);
            noTournamentGO.SetActive(false);
        });
    }

    /// <summary>
    /// Makes exactly the first count rows visible. With 5 pooled rows and count 3, rows 0 to 2 are
    /// shown and rows 3 and 4 hidden. With count 7, rows 0 to 4 are shown and 2 clones are added.
    /// The clones are not activated here, so they take the active state of leaderBoarditem's
    /// GameObject. count 0 hides every row.
    /// </summary>
    void generateView(int count)
    {
        if (count < items.Count)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (i < count)
                {
                    items[i].gameObject.SetActive(true);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                if (i < items.Count)
                {
                    items[i].transform.gameObject.SetActive(true);
                }
                else
                {
                    // The clone goes under the same parent as the existing rows, and false keeps
                    // the clone's local layout values.
                    GameObject go = Instantiate(leaderBoarditem.gameObject, items[0].transform.parent, false);
                    items.Add(go.GetComponent<MpLeaderboardElement>());
                }
            }
        }
    }

    /// <summary>
    /// Writes player i into row i, so rank order follows the order of data.LbPlayers.
    /// </summary>
    void setDataAll(MpLeaderboard data)
    {
        for (int i = 0; i < data.LbPlayers.Count; i++)
        {
            if (i < data.LbPlayers.Count)
            {
                items[i].setData(data.LbPlayers[i]);
            }
        }
    }

    /// <summary>
    /// Blanks only the rows that are active, by giving each one a default LBPlayer.
    /// </summary>
    void clearElements()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].gameObject.activeSelf)
            {
                items[i].setData(new LBPlayer());
            }
        }
    }
    /// <summary>
    /// Placeholders shown while the player's own entry is fetched: "..." for rank, the team name in
    /// upper case, and "000" for winnings.
    /// </summary>
    void clearUserData()
    {
        yourRankItem.rankeTxt.text = "...";
        yourRankItem.nameTxt.text = NkSessionMgr.mgr.profile.team_name.ToUpper();
        yourRankItem.winningTxt.text = "000";
    }

    void setDataUser(LBPlayer data)
    {
        yourRankItem.setData(data);
        // The loading indicator is hidden only here, when player data arrives; board data and
        // errors leave it as it is.
        loadingGO.SetActive(false);
    }

    private void handleError(INError error)
    {
        if (error == null) return; // an empty board (DataStorage.fetchLeaderboard)
        // Only these two messages are logged; any other error message passes silently.
        if (error.Message == "storage_failed")
        {
            Debug.LogError("CAN'T CALCULATE RANK...");
        }
        else if (error.Message == "no_record_found")
        {
            Debug.LogError("USER DATA NOT EXIST FOR LEADERBOARD...");
        }
    }

    void setRewardImage(string imageUrl)
    {
        StartCoroutine(getImage(imageUrl));
    }

    /// <summary>
    /// Downloads the image with the legacy WWW class and turns it into a sprite. A texture 10
    /// pixels wide or less counts as a failed load and restores the default sprite.
    /// </summary>
    System.Collections.IEnumerator getImage(string imageUrl)
    {
        WWW www = new WWW(imageUrl);
        yield return www;
        Debug.Log("MpLeadeboardUI :: getImage() " + www.texture.width + "   " + www.texture.height + "     Bool isDone  " + www.isDone);

        if (www.isDone && www.texture.width > 10)
        {
            try
            {
                // The pivot is (0,0), the sprite's bottom-left corner, and the sprite covers the
                // whole texture.
                rewardImg.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0f, 0f));
            }
            catch (Exception e)
            {
                Debug.Log("can't apply the loaded sprite, caught exception --> " + e.Message);
                rewardImg.sprite = defaultSprite;
            }
        }
        else
        {
            rewardImg.sprite = defaultSprite;
        }
    }

    /// <summary>
    /// Refreshes the mailbox count on the game menu, then hides this panel.
    /// </summary>
    public void backButton()
    {
        LoadGameMenu.instance.setMailBoxCount();
        this.gameObject.SetActive(false);
    }

    public void nextButton()
    {

    }

    /// <summary>
    /// Called by ServerTime while registered. For example, an end of 18:00 and a local time of
    /// 17:30 give 30 minutes. Once the end passes, the timer is no longer refreshed and keeps its
    /// last value.
    /// </summary>
    public void everyUpdateD()
    {

        // Uses the device's local clock, and endDateD as parsed from the config.
        TimeSpan timeRemaining = endDateD - DateTime.Now;

        if (timeRemaining.Ticks > 0)
        {
            dailyTimer.refreshBreakTimeUI(timeRemaining);
        }
    }

    public void everyUpdateW()
    {

        TimeSpan timeRemaining = endDateW - DateTime.Now;

        if (timeRemaining.Ticks > 0)
        {
            weeklyTimer.refreshBreakTimeUI(timeRemaining);
        }
    }

    public void everyUpdateM()
    {

        TimeSpan timeRemaining = endDateM - DateTime.Now;

        if (timeRemaining.Ticks > 0)
        {
            monthlyTimer.refreshBreakTimeUI(timeRemaining);
        }
    }

    /// <summary>
    /// Each deregister call takes the same method group that was registered, so ServerTime can
    /// match the callback.
    /// </summary>
    void deregisterD()
    {
        ServerTime.instance.deRegisterForUpdate(everyUpdateD);
    }

    void deregisterW()
    {
        ServerTime.instance.deRegisterForUpdate(everyUpdateW);
    }
    void deregisterM()
    {
        ServerTime.instance.deRegisterForUpdate(everyUpdateM);
    }

    /// <summary>
    /// Uses the first config entry whose frequency is "Monthly". It shows timerGO and only the
    /// monthly timer, parses the entry's dates and registers everyUpdateM. If campaigns are
    /// unavailable, nothing is changed, and the timers keep the state the previous tab left.
    /// </summary>
    public void showMonthlyLeaderboardTimer()
    {

        if (NSDK.instance.isCampaignsAvailable())
        {
            Debug.Log("MpLeaderBoardUI ::: isCampaignsAvailable() is Sucess");
            for (int i = 0; i < NSDK.instance.dataConfig.Length; i++)
            {
                if (NSDK.instance.dataConfig[i].frequency == "Monthly")
                {
                    timerGO.SetActive(true);
                    Debug.Log("MpLeaderBoardUI ::: isCampaignsAvailable() is Sucess for Monthly and timerGO will be active");
                    if (dailyTimer.gameObject.activeSelf)
                    {
                        dailyTimer.gameObject.SetActive(false);
                    }

                    if (weeklyTimer.gameObject.activeSelf)
                    {
                        weeklyTimer.gameObject.SetActive(false);
                    }

                    if (monthlyTimer.gameObject.activeSelf == false)
                    {
                        monthlyTimer.gameObject.SetActive(true);
                    }

                    string tempStartDate = NSDK.instance.dataConfig[i].validfrom;
                    string tempEndDate = NSDK.instance.dataConfig[i].validto;
                    // InvariantCulture makes parsing independent of the device's locale. A string
                    // that fails to parse throws before registerForUpdate is reached.
                    startDateM = DateTime.Parse(tempStartDate, System.Globalization.CultureInfo.InvariantCulture);
                    endDateM = DateTime.Parse(tempEndDate, System.Globalization.CultureInfo.InvariantCulture);
                    Debug.Log("startDateM  " + startDateM + " endDateM  " + endDateM);
                    ServerTime.instance.registerForUpdate(everyUpdateM);
                    // Only the first matching entry is used.
                    break;
                }
                else
                {
                    // Entries that don't match hide timerGO. With config [Daily, Monthly], index 0
                    // hides it and index 1 shows it again. If no entry matches, timerGO ends
                    // hidden.
                    if (timerGO.activeSelf)
                    {
                        timerGO.SetActive(false);
                        Debug.Log("MpLeaderBoardUI :: timergo will be inactive");
                    }
                }
            }
        }
        else
        {
            Debug.Log("Monthly Campaign Not Available");
        }
    }

    /// <summary>
    /// Same scan as showMonthlyLeaderboardTimer, for "Weekly" entries, the weekly timer and
    /// everyUpdateW.
    /// </summary>
    public void showWeeklyLeaderboardTimer()
    {

        if (NSDK.instance.isCampaignsAvailable())
        {
            Debug.Log("MpLeaderBoardUI ::: isCampaignsAvailable() is Sucess");
            for (int i = 0; i < NSDK.instance.dataConfig.Length; i++)
            {
                if (NSDK.instance.dataConfig[i].frequency == "Weekly")
                {
                    timerGO.SetActive(true);
                    Debug.Log("MpLeaderBoardUI ::: isCampaignsAvailable() is Sucess for Weekly and timerGO will be active");
                    if (dailyTimer.gameObject.activeSelf)
                    {
                        dailyTimer.gameObject.SetActive(false);
                    }

                    if (weeklyTimer.gameObject.activeSelf == false)
                    {
                        weeklyTimer.gameObject.SetActive(true);
                    }

                    if (monthlyTimer.gameObject.activeSelf)
                    {
                        monthlyTimer.gameObject.SetActive(false);
                    }

                    string tempStartDate = NSDK.instance.dataConfig[i].validfrom;
                    string tempEndDate = NSDK.instance.dataConfig[i].validto;
                    startDateW = DateTime.Parse(tempStartDate, System.Globalization.CultureInfo.InvariantCulture);
                    endDateW = DateTime.Parse(tempEndDate, System.Globalization.CultureInfo.InvariantCulture);
                    Debug.Log("startDateW  " + startDateW + " endDateW  " + endDateW);
                    ServerTime.instance.registerForUpdate(everyUpdateW);
                    break;
                }
                else
                {
                    if (timerGO.activeSelf)
                    {
                        timerGO.SetActive(false);
                        Debug.Log("MpLeaderBoardUI :: timergo will be inactive");
                    }                    
                }
            }
        }
        else
        {
            Debug.Log("Weekly Campaign Not Available");
        }
    }

    /// <summary>
    /// Same scan as showMonthlyLeaderboardTimer, for "Daily" entries, the daily timer and
    /// everyUpdateD.
    /// </summary>
    public void showDailyLeaderboardTimer()
    {
        if (NSDK.instance.isCampaignsAvailable())
        {
            Debug.Log("MpLeaderBoardUI ::: isCampaignsAvailable() is Sucess");
            for (int i = 0; i < NSDK.instance.dataConfig.Length; i++)
            {
                if (NSDK.instance.dataConfig[i].frequency == "Daily")
                {
                    timerGO.SetActive(true);
                    Debug.Log("MpLeaderBoardUI ::: isCampaignsAvailable() is Sucess for Daily and timerGO will be active");
                    if (dailyTimer.gameObject.activeSelf == false)
                    {
                        dailyTimer.gameObject.SetActive(true);
                    }

                    if (weeklyTimer.gameObject.activeSelf)
                    {
                        weeklyTimer.gameObject.SetActive(false);
                    }

                    if (monthlyTimer.gameObject.activeSelf)
                    {
                        monthlyTimer.gameObject.SetActive(false);
                    }

                    string tempStartDate = NSDK.instance.dataConfig[i].validfrom;
                    string tempEndDate = NSDK.instance.dataConfig[i].validto;
                    startDateD = DateTime.Parse(tempStartDate, System.Globalization.CultureInfo.InvariantCulture);
                    endDateD = DateTime.Parse(tempEndDate, System.Globalization.CultureInfo.InvariantCulture);
                    Debug.Log("startDateD  " + startDateD + " endDateD  " + endDateD);
                    ServerTime.instance.registerForUpdate(everyUpdateD);
                    break;
                }
                else
                {
                    if (timerGO.activeSelf)
                    {
                        timerGO.SetActive(false);
                        Debug.Log("MpLeaderBoardUI :: timergo will be inactive");
                    }
                }
            }
        }
        else
        {
            Debug.Log("Daily Campaign Not Available");
        }
    }
}
