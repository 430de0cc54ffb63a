/*
 * Fills an innings summary panel: a heading with flag, team name, an optional Test day and
 * session, and the score, over a three-row table pairing batsmen with bowlers. update takes one of
 * three paths. A started innings shows top scorers and bowlers with this innings' numbers, an
 * unstarted one shows placeholder names, and realData false shows fakeData figures for the
 * opponent batting against your team.
 */
using UnityEngine;

public class Table4x2InInningSummary : MonoBehaviour
{
    public Table heading;
    public Table table;

    bool isInitialised = false;

    public Table4x2InInningSummary() { }
    void init()
    {
        isInitialised = true;
    }

    public void update(Innings inning, bool realData, int session = -1, int day = -1)
    {
        if (!isInitialised)
            init();
        if (realData)
        {
            if (inning.isStarted)
            {
                heading.setImages(0, inning.battingTeam.flag);

                // -1 means the session or day was not supplied, so the current value from
                // DaySystem is read. The session is shown one less than getSessionInt, so 3 is
                // displayed as SESSION 2.
                if (session == -1)
                    session = DaySystem.getSessionInt() - 1;
                if (day == -1)
                    day = DaySystem.getDayInt();
                heading.setTexts(0, inning.battingTeam.teamName.ToUpper(),
                                     (Match.mmd.gameMode.mode == Mode.TEST) ? "DAY " + day + " SESSION " + session : " ",
                                     inning.overManager.totalRuns + "/" + inning.wicketsFallen + "(" + inning.overManager.oversStatusString() + " Overs)");

                // Ranking uses the Player-level runsScored and runsGiven, while the figures
                // displayed come from getData for this innings' index.
                Player[] battingPlyrs = inning.battingTeam.getFirstNSortedBatsman(3);
                Player[] bowlingPlyrs = inning.bowlingTeam.getFirstNSortedBowler(3);

                for (int i = 0; i < 3; i++)
                {
                    PlayerInningData bowlerData = bowlingPlyrs[i].getData(inning.inningIndex);
                    PlayerInningData batsmanData = battingPlyrs[i].getData(inning.inningIndex);
                    table.setTexts(i, battingPlyrs[i].info.name, batsmanData.runsScored.ToString(),
                                      bowlingPlyrs[i].info.name, bowlerData.wicketsTaken + "-" + bowlerData.runsGiven);
                }
            }
            else
            { // Yet to start any innings
                updateYetToStart(inning, realData, session, day);
            }
        }
        else
        { // show fake 
            updateFakeData(Match.mmd.opponentTeam, Match.mmd.yourTeam);
        }
    }

    void updateYetToStart(Innings inning, bool realData, int session = -1, int day = -1)
    {
        heading.setImages(0, inning.battingTeam.flag);
        if (session == -1)
            session = DaySystem.getSessionInt() - 1;
        if (day == -1)
            day = DaySystem.getDayInt();
        heading.setTexts(0, inning.battingTeam.teamName.ToUpper(),
                             (Match.mmd.gameMode.mode == Mode.TEST) ? "DAY " + day + " SESSION " + session : " ",
                             " ");

        // Requires at least 9 players on the bowling roster, since slots 6 to 8 are shown next to
        // the first three batsmen.
        Player[] batsmanPlyrs = inning.battingTeam.rosterPlayers;
        Player[] bowlingPlyrs = inning.bowlingTeam.rosterPlayers;

        for (int i = 0; i < 3; i++)
        {
            table.setTexts(i, batsmanPlyrs[i].info.name, "YET TO PLAY",
                              bowlingPlyrs[i + 6].info.name, "0-0");
        }
    }

    void updateFakeData(Team battingTeam, Team bowlingTeam)
    {
        heading.setImages(0, battingTeam.flag);
        // Wickets here come from Match.mmd.wicketsLost rather than a fakeData field.
        heading.setTexts(0, battingTeam.teamName.ToUpper(), " ", Match.mmd.fakeData.totalScored + "/" + Match.mmd.wicketsLost + " (" + Match.mmd.fakeData.totalOvers + " Overs)");

        Player[] batsmanPlyrs = battingTeam.rosterPlayers;
        Player[] bowlingPlyrs = bowlingTeam.bowlers;

        for (int i = 0; i < 3; i++)
        {
            table.setTexts(i, batsmanPlyrs[i].info.name, Match.mmd.fakeData.getBatsmanRunsScored(i) + "(" + Match.mmd.fakeData.getBatsmanBallsPlayer(i) + ")",
                              bowlingPlyrs[i].info.name, Match.mmd.fakeData.getBowlerWickets(i) + "-" + Match.mmd.fakeData.getBowlerRunsGiven(i));
        }
    }
}
