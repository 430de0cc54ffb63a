/*
 * Fills a heading row and three table rows that summarise an innings. The heading shows the
 * batting team's flag, its name and the score. Each row pairs a top batsman and his runs with a
 * top bowler and his "wickets-runs". update picks one of three data sources. Live innings figures
 * are used once the innings has started, roster order with placeholders is used before that, and
 * Match.mmd.fakeData is used when realData is false. In test mode the heading's middle cell shows
 * the day and session, and a session or day passed as -1 defaults to the DaySystem values.
 */
using UnityEngine;

public class Table4x3TargetSummary : MonoBehaviour {
    public Table heading;
    public Table table;

    /// <summary>
    /// init only sets this flag; it runs on the first update call.
    /// </summary>
    bool isInitialised = false;
    void init() {
        isInitialised = true;
    }

    public void update(Innings inning, bool realData, int session = -1, int day = -1) {
        if(!isInitialised) {
            init();
        }
        if(realData) {
            if(inning.isStarted) {
                

                heading.setImages(0, new Sprite[] { inning.battingTeam.flag });
                if (session == -1)
                {
                    // Shows the session before the current one; for example, getSessionInt()
                    // returning 3 gives "SESSION 2".
                    session = DaySystem.getSessionInt() - 1;
                }
                if (day == -1)
                {
                    day = DaySystem.getDayInt();
                }
                // Builds three heading cells: team name, the day/session label (or a single space
                // outside test mode) and "runs/wickets(<overs> Overs)".
                heading.setTexts(0, new string[] { inning.battingTeam.teamName, (Match.mmd.gameMode.mode == Mode.TEST) ? "DAY "+day+" SESSION "+session : " ", inning.overManager.totalRuns + "/" + inning.wicketsFallen + "(" + inning.overManager.oversStatusString() + " Overs)" });

                Player[] battingTeamPlayers = inning.battingTeam.getFirstNSortedBatsman(3);
                Player[] bowlingTeamBowlers = inning.bowlingTeam.getFirstNSortedBowler(3);

                // Expects both sorted arrays to hold at least three players, one per table row.
                for (int i = 0; i < 3; i++) {
                    PlayerInningData bowlerData = bowlingTeamBowlers[i].getData(inning.inningIndex);
                    PlayerInningData batsmanData = battingTeamPlayers[i].getData(inning.inningIndex);
                    table.setTexts(i, new string[] { battingTeamPlayers[i].info.name, batsmanData.runsScored.ToString(), bowlingTeamBowlers[i].info.name, bowlerData.wicketsTaken + "-" + bowlerData.runsGiven });
                }
            }else {
                updateYetToStart(inning, realData, session, day);
            }
        }else {
            // With fake data the opponent always bats and your team bowls.
            updateFakeData(Match.mmd.opponentTeam, Match.mmd.yourTeam);
        }

    }
    void updateYetToStart(Innings inning, bool realData, int session = -1, int day = -1) {
        

        heading.setImages(0, new Sprite[] { inning.battingTeam.flag });
        if (session == -1) {
            session = DaySystem.getSessionInt() - 1;
        }
        if (day == -1) {
            day = DaySystem.getDayInt();
        }
        heading.setTexts(0, new string[] { inning.battingTeam.teamName, (Match.mmd.gameMode.mode == Mode.TEST) ? "DAY " + day + " SESSION " + session : " ", " "});
        Player[] battingTeamPlayers = inning.battingTeam.rosterPlayers;
        Player[] bowlingTeamBowlers = inning.bowlingTeam.rosterPlayers;
        for (int i = 0; i < 3; i++) {
            // Pairs the batting roster's first three players with the bowling roster's entries 6
            // to 8, so both rosters need at least nine players.
            table.setTexts(i, new string[] { battingTeamPlayers[i].info.name, "YET TO PLAY", bowlingTeamBowlers[i + 6].info.name, "0-0" });
        }
    }
    void updateFakeData(Team battingTeam, Team bowlingTeam) {
        

        heading.setImages(0, new Sprite[] { battingTeam.flag });
        heading.setTexts(0, new string[] { battingTeam.teamName, " ", Match.mmd.fakeData.totalScored + "/" + Match.mmd.wicketsLost + " (" + Match.mmd.fakeData.totalOvers + ")" });

        Player[] battingTeamPlayers = battingTeam.rosterPlayers;
        Player[] bowlingTeamBowlers = bowlingTeam.bowlers;
        for (int i = 0; i < 3; i++) {
            // Batsman cells read "runs(balls)" and bowler cells read "wickets-runs", both taken
            // from fakeData by row index.
            table.setTexts(i, new string[] { battingTeamPlayers[i].info.name, Match.mmd.fakeData.getBatsmanRunsScored(i) + "(" + Match.mmd.fakeData.getBatsmanBallsPlayer(i) + ")", bowlingTeamBowlers[i].info.name, Match.mmd.fakeData.getBowlerWickets(i) + "-" + Match.mmd.fakeData.getBowlerRunsGiven(i) });
        }
    }
}
