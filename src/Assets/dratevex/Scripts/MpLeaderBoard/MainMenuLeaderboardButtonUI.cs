using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The main menu's leaderboard button: the user's rank on the daily, weekly and monthly boards.
public class MainMenuLeaderboardButtonUI : MonoBehaviour
{
    public static MainMenuLeaderboardButtonUI instance;
    public Text dailyRankText;
    public Text weeklyRankText;
    public Text monthlyRankText;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        refreshData();
    }

    public void refreshData()
    {
        if (NkSessionMgr.mgr == null || NkSessionMgr.mgr._session == null)
            return;
        List<string> ids = new List<string> { NakamaManager.Daily_Based_LB, NakamaManager.Weekly_Based_LB, NakamaManager.Monthly_Based_LB };
        GameRPCs.instance.RPC_GetRankInAllLB(NkSessionMgr.mgr._client, ids, (MpLeaderboard lb) =>
        {
            foreach (LBPlayer player in lb.LbPlayers)
            {
                Text rankText = player.leaderboard_id == NakamaManager.Daily_Based_LB ? dailyRankText : player.leaderboard_id == NakamaManager.Weekly_Based_LB ? weeklyRankText : monthlyRankText;
                rankText.text = player.rank.ToString();
            }
        }, (Nakama.INError error) =>
        {
            Debug.Log("MainMenuLeaderboardButtonUI:refreshData()>>    " + error.Message);
        });
    }
}
