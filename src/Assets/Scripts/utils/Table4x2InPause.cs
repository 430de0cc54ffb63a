/*
 * Fills the pause screen's heading and three-row table with score, overs and run rate for the
 * given innings. In multiplayer matches, the heading's second image is tinted with your side's or
 * the opponent's colour. A started innings uses overManager figures, an unstarted one shows "YET
 * TO PLAY", and realData false reads challenge data in multiplayer or fakeData otherwise.
 */
using UnityEngine;

public class Table4x2InPause : MonoBehaviour
{
    public Table heading;
    public Table table;

    bool isInitialised = false;

    public Table4x2InPause() { }
    void init()
    {
        isInitialised = true;
    }

    public void update(Innings inning, bool realData)
    {
        if (!isInitialised)
            init();
        if (realData)
        {
            if (inning.isStarted)
            {
                heading.setImages(0, inning.battingTeam.flag);
                // The tint is applied only when the heading row has a second image slot filled.
                if (Match.mmd.isMultiplayerMatch && heading.images[0].images[1] != null)
                {
                    if (inning.battingTeam == Match.mmd.yourTeam)
                    {
                        heading.images[0].images[1].color = LoadGameScenes.instance.mpYourTeamBgColor;
                    }
                    else
                    {
                        heading.images[0].images[1].color = LoadGameScenes.instance.mpOppoTeamBgColor;
                    }
                }
                heading.setTexts(0, inning.battingTeam.teamName.ToUpper());

                table.setTexts(0, "SCORE", inning.overManager.totalRuns.ToString() + "/" + inning.wicketsFallen);
                table.setTexts(1, "OVER", inning.overManager.oversStatusString());
                // Balls bowled are completed overs times six plus the countable deliveries in the
                // current over. The rate is runs per six balls: 45 runs after 7 overs and 3 balls
                // is 45 / 7.5 = 6.
                int balls_bowled = inning.overManager.totalOvers() * 6 + inning.overManager.currentOver.getCountableDeliveries();
                float crr = (float)inning.overManager.totalRuns / ((float)balls_bowled / 6);
                // With no balls bowled the division gives NaN or infinity, so the rate is forced
                // to 0 before display. Positive rates are printed unformatted by ToString.
                if (balls_bowled == 0)
                    crr = 0;
                table.setTexts(2, "RUN RATE", crr <= 0 ? "0" : crr.ToString());
            }
            else
            {
                updateYetToStart(inning, realData);
            }
        }
        else
        { // show fake 
            updateFakeData(Match.mmd.opponentTeam, Match.mmd.yourTeam);
        }
    }

    void updateYetToStart(Innings inning, bool realData)
    {
        heading.setImages(0, inning.battingTeam.flag);
        if (Match.mmd.isMultiplayerMatch && heading.images[0].images[1] != null)
        {
            if (inning.battingTeam == Match.mmd.yourTeam)
                heading.images[0].images[1].color = LoadGameScenes.instance.mpYourTeamBgColor;
            else
                heading.images[0].images[1].color = LoadGameScenes.instance.mpOppoTeamBgColor;
        }
        heading.setTexts(0, inning.battingTeam.teamName.ToUpper());
        table.setTexts(0, "SCORE", "YET TO PLAY");
        table.setTexts(1, "OVER", "YET TO PLAY");
        table.setTexts(2, "RUN RATE", "YET TO PLAY");
    }

    void updateFakeData(Team battingTeam, Team bowlingTeam)
    {
        heading.setImages(0, battingTeam.flag);
        if (Match.mmd.isMultiplayerMatch && heading.images[0].images[1] != null)
        {
            if (battingTeam == Match.mmd.yourTeam)
                heading.images[0].images[1].color = LoadGameScenes.instance.mpYourTeamBgColor;
            else
                heading.images[0].images[1].color = LoadGameScenes.instance.mpOppoTeamBgColor;

            heading.setTexts(0, battingTeam.teamName.ToUpper());
            // The multiplayer score uses the challenge's target and wicket count instead of
            // fakeData.
            table.setTexts(0, "SCORE", Match.mmd.mimemexChallengeData.c_receiver.challenge_match.target.ToString() + "/" + Match.mmd.mimemexChallengeData.c_receiver.challenge_match.no_of_wkts);
            // Overs are printed as whole overs, a dot, then the remainder in balls; for example,
            // 45 balls_faced gives "7.3".
            table.setTexts(1, "OVER", (Match.mmd.mimemexChallengeData.c_receiver.challenge_match.balls_faced / 6).ToString() + "." + (Match.mmd.mimemexChallengeData.c_receiver.challenge_match.balls_faced % 6).ToString());
            int balls_bowled = Match.mmd.mimemexChallengeData.c_receiver.challenge_match.balls_faced;
            float crr = (float)Match.mmd.mimemexChallengeData.c_receiver.challenge_match.target / ((float)balls_bowled / 6);
            if (balls_bowled == 0)
                crr = 0;
            table.setTexts(2, "RUN RATE", crr <= 0 ? "0" : crr.ToString());
        }
        else
        {
            heading.setTexts(0, battingTeam.teamName.ToUpper());

            table.setTexts(0, "SCORE", Match.mmd.fakeData.totalScored.ToString() + "/" + Match.mmd.fakeData.wickets);
            table.setTexts(1, "OVER", Match.mmd.fakeData.totalOvers.ToString());
            // Balls are derived from whole fakeData overs only, so the rate reduces to totalScored
            // divided by totalOvers.
            int balls_bowled = Match.mmd.fakeData.totalOvers * 6;
            float crr = (float)Match.mmd.fakeData.totalScored / ((float)balls_bowled / 6);
            if (balls_bowled == 0)
                crr = 0;
            table.setTexts(2, "RUN RATE", crr <= 0 ? "0" : crr.ToString());
        }
    }
}
