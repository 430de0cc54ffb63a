/*
 * Copies each batting player's name, out status, runs and balls faced into the matching
 * ShowBattingSheet row for the current innings. Row i shows roster index i, so battingSheet needs
 * at least as many rows as rosterPlayerInfos, and rosterPlayers must line up with it by index.
 */
using UnityEngine;

public class BattingSheetDataAssignment : MonoBehaviour
{

    public ShowBattingSheet[] battingSheet;

    public static BattingSheetDataAssignment instance;


    void Awake()
    {
        instance = this;
    }

    public void assignPlayerInfo()
    {
        for (int i = 0; i < Match.mmd.currentInnings.battingTeam.rosterPlayerInfos.Length; i++)
        {
            battingSheet[i].palName.text = "" + Match.mmd.currentInnings.battingTeam.rosterPlayerInfos[i].name;
            if (Match.mmd.currentInnings.battingTeam.rosterPlayers[i].isOut)
            {
                battingSheet[i].palStatus.text = "Out";
            }
            else
            {
                battingSheet[i].palStatus.text = "Not Out";
            }


            battingSheet[i].palRuns.text = "" + Match.mmd.currentInnings.battingTeam.rosterPlayers[i].runsScored;
            battingSheet[i].palBalls.text = "" + Match.mmd.currentInnings.battingTeam.rosterPlayers[i].ballsFaced;
                
        }
    }
}
