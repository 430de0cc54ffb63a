/*
 * Fills one PlayerDisplayEntry row per bowling-side roster index for the current innings, with the
 * player's name, overs bowled, runs given and wickets taken.
 */
using UnityEngine;

public class BowlingStatsAssignment : MonoBehaviour
{
    public PlayerDisplayEntry[] ballSheet;

    public static BowlingStatsAssignment instance;

    private void Awake() {
        instance=this;
    }

    public void assignPlayerInfo()
    {
        for (int i = 0; i < Match.mmd.currentInnings.bowlingTeam.rosterPlayers.Length; i++)
        {
            // A row whose palName is still unset has not run Awake yet, so Awake is called
            // directly before its text fields are written.
            if(!ballSheet[i].palName){
                ballSheet[i].Awake();
            }

            ballSheet[i].palName.text = "" + Match.mmd.currentInnings.bowlingTeam.rosterPlayerInfos[i].name;
            ballSheet[i].palOvers.text = "" + Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].oversBowled;
            ballSheet[i].palRunsGiven.text = "" + Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].runsGiven;
            ballSheet[i].palWicket.text = "" + Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].wicketsTaken;

        }
    }
}
