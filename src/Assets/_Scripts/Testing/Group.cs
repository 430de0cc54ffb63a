/*
 * Tracks a cricket-style group stage. GroupMatch stores each result as run and ball totals from
 * side A's view, plus a mirrored copy for side B. GroupTeam sums its matches into wins, losses,
 * ties, points and net run rate. Group recomputes every team and collects them in a list keyed by
 * points for lookup by rank, and stores itself as JSON in PlayerPrefs. setResult must run before
 * the totals mean anything, and Group.updateAllValues before getTeamRanked.
 */
using UnityEngine;

[System.Serializable]
public class RunRateInfo{
    public float runsGiven;
    public float runsScored;
    public float ballsFaced;
    public float ballsDelivered;

    public RunRateInfo(){
        
    }

    public RunRateInfo(float runsGiven, float runsScored, float ballsFaced, float ballsDelivered){
        this.runsGiven = runsGiven;
        this.runsScored = runsScored;
        this.ballsFaced = ballsFaced;
        this.ballsDelivered = ballsDelivered;
    }

    /// <summary>
    /// Swaps each pair to view the match from the other side: A's runs scored become B's runs
    /// given, and A's balls faced become B's balls delivered.
    /// </summary>
    public static RunRateInfo getRunRateInfoForOpponent(RunRateInfo rri){
        return new RunRateInfo(rri.runsScored, rri.runsGiven, rri.ballsDelivered, rri.ballsFaced);
    }
}

[System.Serializable]
public class GroupTeam{
    public string teamName;
    public GroupMatch[] matches;
    public float nrr;
    public int points;
    public int ties;
    public int wins;
    public int losses;
    public int played;

    public GroupTeam(){}
    public GroupTeam(string teamName){
        this.teamName = teamName;
    }

    /// <summary>
    /// All three steps read the same matches array, which must be filled and must hold this very
    /// instance as TeamA or TeamB.
    /// </summary>
    public void updateAllValues(){
        updateWinsLossesTiesPlayed();
        updatePoints();
        updateNRR();
    }

    void updatePoints(){
        points = 0;
        for(int i = 0; i < matches.Length; i++){
            points += matches[i].pointsEarned(this);
        }
    }

    void updateNRR(){
        float totalRunsGiven = 0;
        float totalRunsScored = 0;
        float totalBallsFaced = 0;
        float totalBallsDelivered = 0;

        for(int i = 0; i < matches.Length; i++){
            RunRateInfo rri = matches[i].getNetRunRateInfoForTeam(this);
            totalRunsGiven += rri.runsGiven;
            totalRunsScored += rri.runsScored;
            totalBallsFaced += rri.ballsFaced;
            totalBallsDelivered += rri.ballsDelivered;
        }

        // Rates are runs per ball, not per over. Example: 300 scored off 240 balls and 280 given
        // off 240 bowled gives 1.25 - 1.1667 = 0.083.
        nrr = (totalRunsScored/totalBallsFaced) - (totalRunsGiven/totalBallsDelivered);
    }

    void updateWinsLossesTiesPlayed(){
        wins = 0;
        losses = 0;
        ties = 0;
        played = 0;
        for(int i =0 ; i < matches.Length; i++){
            // A tied match counts as a tie even if not completed. A loss is counted only for
            // completed, untied matches that this team did not win. winningTeam is compared by
            // reference.
            if(matches[i].isCompleted){
                played++;
            }
            if(matches[i].isTied){
                ties++;
            }else if(matches[i].winningTeam == this){
                wins++;
            }else if(matches[i].isCompleted){
                losses++;
            }
        }
    }

    public Team getTeam(){
        return AllTeamData.atd.getTeamFromShortName(teamName);
    }
    
}

[System.Serializable]
public class GroupMatch{
    public int matchId;
    public GroupTeam TeamA;
    public GroupTeam TeamB;
    public bool isCompleted;
    public bool isTied;
    public GroupTeam winningTeam;

    public RunRateInfo rrInfoA;
    public RunRateInfo rrInfoB;
    public GroupMatch(){}

    public void setResult(bool isTied, bool teamAWon, Team teamA, Team teamB){
        this.isTied = isTied;
        this.isCompleted = true;
        Team ts;
        // Picks whichever Team matches TeamA by name, so rrInfoA is always built from side A's
        // innings whatever the argument order.
        if (teamA.teamName == this.TeamA.teamName)
            ts = teamA;
        else
            ts = teamB;

        rrInfoA = new RunRateInfo(ts.bowlingInnings1.overManager.totalRuns, ts.battingInnings1.overManager.totalRuns, ts.battingInnings1.overManager.TotalBallsBowled, ts.bowlingInnings1.overManager.TotalBallsBowled);
        rrInfoB = RunRateInfo.getRunRateInfoForOpponent(rrInfoA);
        if(!isTied){
            if(teamAWon){
                winningTeam = TeamA;
            }else{
                winningTeam = TeamB;
            }
        }else{
            winningTeam = null;
        }
    }

    /// <summary>
    /// A tie gives 1 point to both sides, a win gives 2, and anything else gives 0.
    /// </summary>
    public int pointsEarned(GroupTeam t){
        if(isTied)
            return 1;
        if(t == winningTeam){
            return 2;
        }else{
            return 0;
        }
    }

    public RunRateInfo getNetRunRateInfoForTeam(GroupTeam t){
        if(t == TeamA){
            return rrInfoA;
        }else if(t == TeamB){
            return rrInfoB;
        }else{
            Debug.LogError("NO SUCH TEAM IN THIS MATCH");
            return null;
        }
    }

    public void simulate(){

    }
}

[System.Serializable]
public class Group{
    [SerializeField]
    private GroupTeam[] teams;
    [SerializeField]
    private GroupMatch[] matches;
    private MSortedList sortedTeamList;
    public Group(){
        
    }
    public void generateMatches(){
        teams = this.teams;
        Team t;
    }

    public GroupTeam getTeamRanked(int rank){
        return (GroupTeam)sortedTeamList.getObject(rank);
    }
    public void updateAllValues(){
        // Rebuilt from scratch on each call. It is private and not marked for serialization, so
        // after loading it stays null until this runs.
        sortedTeamList = new MSortedList(teams.Length + 1);
        for(int i = 0; i < teams.Length; i++){
                teams[i].updateAllValues();
                sortedTeamList.Add(teams[i].points, teams[i]);
            
        }
    }
    public void simulateTillMatch(int index){
        // Skips the leading run of completed matches, then simulates from the first incomplete one
        // up to but not including index. With 0 and 1 done and index 4, matches 2 and 3 are
        // simulated.
        int lastSimulatedIndex = 0;
        for(lastSimulatedIndex = 0; lastSimulatedIndex < matches.Length; lastSimulatedIndex++){
            if(matches[lastSimulatedIndex].isCompleted == false){
                break;
            }
        }

        for(int i = lastSimulatedIndex; i < matches.Length; i++){
            if(i < index){
                matches[i].simulate();
            }else{
                break;
            }
        }
    }

    public static Group createGroup(string[] teams){
        Group g = new Group();
        g.teams = new GroupTeam[teams.Length];
        for(int i = 0; i < teams.Length; i++){
            g.teams[i] = new GroupTeam(teams[i]);
        }        
        g.generateMatches();
        return g;
    }

    public static void serilizeGroup(string name, Group g){
        // JsonUtility writes the serialized teams and matches, and the same text is also logged.
        string content = JsonUtility.ToJson(g);
        PlayerPrefs.SetString(name, content);
        Debug.Log(content);
    }

    public static Group deserilizeGroup(string name){
        return JsonUtility.FromJson<Group>(PlayerPrefs.GetString(name));
    }

}
