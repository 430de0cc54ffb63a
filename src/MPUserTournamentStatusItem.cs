/*
 * Displays one tournament row with prize, short name, rank, remaining matches and a countdown to
 * the tournament's end. The public setData pulls these values from an MpTournament for the current
 * user. The private setData then fills the texts, re-registers everyUpdate with ServerTime and
 * binds the button to open the leaderboard. On each ServerTime update the remaining time is
 * recomputed, and once it reaches zero on a non-RESULT row the tournament is finished over RPC
 * once and the whole status list refreshes.
 */
using System;
using Common;
using Nakama;
using UnityEngine;
using UnityEngine.UI;

public class MPUserTournamentStatusItem : MonoBehaviour
{
    public string tournamentID;
    public MpTournament tournament;

    [Header("Button")]
    public Button btn;
    public Sprite btnImage;
    public Sprite btnWhiteImage;

    [Header("Text")]
    public Text prizeText;
    public Text tNameText;
    public Text rankText;
    public Text leftMatchesText;
    public Text resumePlayText;

    [Header("Timer Panel")]
    public TimerUI timerUI;
    private long epocEndTime;
    private long timeLeft;
    private TimeSpan leftTimeSpan;
    private string status;
    /// <summary>
    /// Ensures the finish RPC is sent only once per setData; each setData resets it to false.
    /// </summary>
    private bool atOnce;


    private void setData(int prize, string tName, int rank, int leftMatches, long epocTime, string btnStatus, Color resumePlayTextColor, MpTournament mpTournament)
    {
        atOnce = false;
        prizeText.text = prize.ToString();

        Debug.Log("tname::" + tName);
        // Only the first word of the name is shown, so "Grand Challenge" becomes "GRAND".
        tName = tName.Split(' ')[0];

        tNameText.text = tName.ToUpper();
        rankText.text = rank.ToString();
        leftMatchesText.text = leftMatches.ToString();
        resumePlayText.color = resumePlayTextColor;
        resumePlayText.text = btnStatus;
        status = btnStatus;
        
        epocEndTime = epocTime;
        tournament = mpTournament;
        tournamentID = mpTournament.tournament_id;
        // Removes any earlier everyUpdate registration before setEpocTime adds one for the new
        // data.
        deregister();
        setEpocTime(epocEndTime);
        addBtnHandler(mpTournament, btnStatus);
    }

    private void setEpocTime(long epocEndTime)
    {
        // The end time is multiplied by 1000, treating it as seconds against a server epoch in
        // milliseconds. Example: an end of 1000 s with a server time of 999500 ms leaves 500 ms.
        timeLeft = epocEndTime * 1000 - ServerTime.instance.serverTimeEpoc;
        ServerTime.instance.registerForUpdate(everyUpdate);
    }

    private void callBack(MpTournament callback)
    {
        // The returned tournament is ignored; the whole status list is fetched again instead.
        MPUserTournamentStatus.instance.refreshItem();
    }

    private void handleError(INError error)
    {

    }

    public void setData(MpTournament mpTournament, string btnStatus, Color resumePlayTextColor)
    {
        setData(mpTournament.config.total_pot, mpTournament.config.name, mpTournament.getRank(NkSessionMgr.mgr.userId), mpTournament.getLeftMatches(NkSessionMgr.mgr.userId), mpTournament.ends_at, btnStatus, resumePlayTextColor, mpTournament);
    }

    private void addBtnHandler(MpTournament mpTournament, string btnName)
    {
        btn.onClick.RemoveAllListeners();
        // Both branches bind the same leaderboard action; only the sprite and tint differ.
        if (btnName == "RESULT")
        {
            btn.interactable = true;
            btn.image.color = Color.white;
            btn.image.sprite = btnImage;

            btn.onClick.AddListener(() =>
            {
                loadFixturesScreen(mpTournament);
            });
        }

        else
        {
            btn.interactable = true;
            btn.image.sprite = btnWhiteImage;
            btn.image.color = new Color32(24, 42, 74, 255);
            btn.onClick.AddListener(() =>
            {
                loadFixturesScreen(mpTournament);
            });
        }
    }

    private void loadFixturesScreen(MpTournament mpTournament)
    {
        InstantiateMPLeaderBoardScreen.instance.InstantiatePrefab(mpTournament, 0);
        
    }

    public void everyUpdate()
    {
        timeLeft = epocEndTime * 1000 - ServerTime.instance.serverTimeEpoc;
        // On RESULT rows, or once time runs out, the timer is no longer refreshed, so it keeps its
        // last shown value.
        if (timeLeft <= 0 && !atOnce && status != "RESULT") {
            atOnce = true;
            GameRPCs.instance.RPC_FinishTournament(NkSessionMgr.mgr._client, tournamentID, callBack, handleError);
        }
         else if (timeLeft > 0) {
            // TimeSpan counts ticks, and there are 10,000 ticks per millisecond, so the
            // millisecond count is scaled before display.
            leftTimeSpan = new TimeSpan(timeLeft * TimeSpan.TicksPerMillisecond);
            timerUI.refreshBreakTimeUI(leftTimeSpan);
        }
    }

    private long getTimeLeft(long ends_at, long server_time)
    {
        long timeLeft = ends_at - server_time;

        return timeLeft;
    }

    
    private void deregister()
    {
        ServerTime.instance.deRegisterForUpdate(everyUpdate);
    }
}
