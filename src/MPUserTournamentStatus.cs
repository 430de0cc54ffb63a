/*
 * Maintains the player's active and finished tournament lists and draws them into a fixed pool of
 * item objects. refreshItem starts two independent fetches: active ids followed by their
 * tournaments, and history. Each callback stores its list and redraws through generateView, which
 * places active tournaments first and then history, up to the number of items. Active tournaments
 * are also checked for ones that have ended, which are finished over RPC and moved to history, and
 * for the one stored as mid-match, which is posted as forfeited. History ids are remembered in
 * PlayerPrefs so each tournament's end events are sent once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Nakama;
using UnityEngine;
using UnityEngine.UI;


public class MPUserTournamentStatus : MonoBehaviour
{
    public static MPUserTournamentStatus instance;
    public GameObject[] mpTournamentItems;
    /// <summary>
    /// MPRoomItems reads this count to enforce the five-room join cap.
    /// </summary>
    public List<MpTournament> activeTournaments;
    public List<MpTournament> historicalTournaments;

    private void Awake()
    {
        instance = this;
    }


    public void refreshItem()
    {
        Debug.Log("MPUserTournamentStatus:refreshItem()");
        getActiveTournamentList();
        fetchTournamentHistory();
    }

    private void generateView()
    {
        // Example: with 2 active, 3 historical and 4 items, all 4 items are enabled. Active
        // tournaments fill 0–1 with RESUME and history fills 2–3 with RESULT, so the third history
        // entry is not shown.
        int itemCount = activeTournaments.Count + historicalTournaments.Count;
        Debug.Log("::::  generateView" + itemCount);
        for (int i = 0; i < mpTournamentItems.Length; i++)
        {
            if (i < itemCount)
            {
                mpTournamentItems[i].SetActive(true);
            }
            else
            {
                mpTournamentItems[i].SetActive(false);
            }
        }

        Debug.Log("DRAW ACTIVE TOURNAMENTS");
        int j = 0;
        // j is left at the number of active rows drawn and serves as the offset where history rows
        // start.
        for (; j < activeTournaments.Count && j < mpTournamentItems.Length; j++)
        {
            mpTournamentItems[j].GetComponent<MPUserTournamentStatusItem>().setData(activeTournaments[j], "RESUME", Color.white);
        }

        Debug.Log("DRAW HISTORY TOURNAMENTS");
        int j2 = 0;
        for (; j2 < historicalTournaments.Count && j + j2 < mpTournamentItems.Length; j2++)
        {
            mpTournamentItems[j + j2].GetComponent<MPUserTournamentStatusItem>().setData(historicalTournaments[j2], "RESULT", Color.black);
        }
        
    }

    private void getActiveTournamentList()
    {
        Debug.Log("MPUserTournamentStatus:getActiveTournamentList()");
        DataStorage.fetchActiveTournamentsList(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, activeTournamentNamesCallback, handlError);
    }

    private void activeTournamentNamesCallback(List<string> tName)
    {
        Debug.Log("MPUserTournamentStatus:activeTournamentNamesCallback() " + tName.Count);
        if (tName.Count > 0)
        {
            DataStorage.fetchMultipleTournaments(NkSessionMgr.mgr._client, tName, activeTournamentsCallback, handlError);
        }
        else
        {
            // With no ids, the active list is cleared and drawn without another fetch.
            activeTournaments = new List<MpTournament>();
            generateView();
        }
    }

    private void activeTournamentsCallback(List<MpTournament> activeTournaments)
    {
        this.activeTournaments = activeTournaments;
        // The same list object is passed on, so later removals and replacements made in
        // updateActiveTournaments's RPC callbacks also change this.activeTournaments.
        BotSimulator.refreshTournaments(activeTournaments);
        updateActiveTournaments(activeTournaments);

        generateView();
    }

    private void fetchTournamentHistory()
    {
        DataStorage.fetchTournamentHistory(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, historicalTournamentsCallback, handlError);
    }

    private void historicalTournamentsCallback(List<MpTournament> history)
    {
        historicalTournaments = history;
        generateView();

        List<string> ids = new List<string>();
        ids = JsonUtility.FromJson<List<string>>(PlayerPrefs.GetString("historyTourIds", JsonUtility.ToJson(ids)));

        Debug.Log("AAB Begin IDS" + JsonUtility.ToJson(ids));

        //remove old repeats which are not in fetch list anymore
        for (int i = 0; i < ids.Count; i++)
        {
            // After RemoveAt, the next id shifts into slot i, so i-- keeps it from being skipped.
            if (history.Count(h => h.tournament_id == ids[i]) == 0)
            {
                Debug.Log("expired from list i " + i + " t_id " + ids[i]);
                ids.RemoveAt(i);
                i--;
            }
        }

        foreach (MpTournament tourney in history)
        {
            // Ids already stored were reported on an earlier fetch; only new ones send the end
            // event, plus the first-ever event guarded by a flag that defaults to 1.
            if (ids.Contains(tourney.tournament_id) == true)
            {
                Debug.Log("already present " + tourney.tournament_id);
                continue;
            }

            if (PlayerPrefs.GetInt("First_Multiplayer_Tournament_End", 1) == 1)
            {
                Adscalls.instance.TDFirst_Multiplayer_Tournament_End(tourney, false);
                PlayerPrefs.SetInt("First_Multiplayer_Tournament_End", 0);
            }
            Adscalls.instance.TDMultiplayer_Tournament_End(tourney, false);
            Debug.Log("new one sending event  " + tourney.tournament_id);
            ids.Add(tourney.tournament_id);
        }
        PlayerPrefs.SetString("historyTourIds", JsonUtility.ToJson(ids));
        Debug.Log("AAB finalIDS" + JsonUtility.ToJson(ids));
    }

    public void updateActiveTournaments(List<MpTournament> activeTournaments)
    {

        // "nil" stands for an absent key and is tested below before matching a tournament.
        string matchID = PlayerPrefs.GetString("MultiplayerMatchStarted.matchId", "nil");
        string tournamentID = PlayerPrefs.GetString("MultiplayerMatchStarted.tournamentId", "nil");

        for (int i = 0; i < activeTournaments.Count; i++)
        {
            // For a finished tournament the RPC returns its final state; the callback moves the
            // matching entry from active to history and redraws.
            if (activeTournaments[i].HasTournamentFnished())
            {
                //fetch from server
                GameRPCs.instance.RPC_FinishTournament(NkSessionMgr.mgr._client, activeTournaments[i].tournament_id, (tournament) =>
                {
                    //remove from udpated active tournaments
                    for (int j = 0; j < activeTournaments.Count; j++)
                    {
                        if (activeTournaments[j].tournament_id == tournament.tournament_id)
                        {
                            historicalTournaments.Add(tournament);
                            activeTournaments.RemoveAt(j);
                            generateView();
                            break;
                        }
                    }
                }, 
                (Nakama.INError e) =>
                {

                });
            }
            else if (!tournamentID.Equals("nil") && tournamentID == activeTournaments[i].tournament_id)
            {
                // post forfeited
                GameRPCs.instance.RPC_PostToLeaderboard(NkSessionMgr.mgr._client, PostToLeaderboard.getNewForfeitedInstance(activeTournaments[i].getMatch(matchID), activeTournaments[i].tournament_id),
                tourney => // success callback
                {

                    for (int j = 0; j < activeTournaments.Count; j++)
                    {
                        if (activeTournaments[j].tournament_id == tourney.tournament_id)
                        {
                            activeTournaments[j] = tourney;
                            generateView();
                        }
                    }
                },
                err =>
                { // failure callback

                });
            }
        }

        // The keys are cleared as soon as the requests are sent, whatever their outcome, so later
        // refreshes do not post the forfeit again.
        PlayerPrefs.DeleteKey("MultiplayerMatchStarted.matchId");
        PlayerPrefs.DeleteKey("MultiplayerMatchStarted.tournamentId");
    }

    private void handlError(INError error)
    {

    }
}
