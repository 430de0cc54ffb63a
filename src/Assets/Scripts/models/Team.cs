/*
 * Holds a cricket side's roster and its live match state: which Player is on strike, the runner,
 * the current bowler, the wicket keeper and a substitute bowler. These are tracked both by
 * reference and by playerRole strings such as "Batsman0", "Runner1", "Bowler2" and "fielder3". The
 * batting side is set up by assignDefaultBattingRoles and updated each delivery through
 * updateBatsman. The bowling side is set up by assignDefaultBowlingRoles, rotated by
 * changeToNextBowler or exchangeBowlerFielder, and credited through updateBowler. Lookup and
 * ranking helpers read the roster for scorecards, and PlayerInningData keeps one player's
 * per-innings counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

#region Team

/// <summary>
/// Members marked [NonSerialized] below, such as archRival and the four innings references, are
/// kept out of serialization, so they must be reassigned after loading.
/// </summary>
[System.Serializable]
[RuntimeSerializable(MemberSerializationMechanism = SerializationMechanism.IgnoreNonSerializableMembers)]
public class Team
{
    public string teamName;
    public string fullName;
    /// <summary>
    /// rosterPlayerInfos is the static data passed to the constructor; rosterPlayers holds the live
    /// Player objects, whose info the role methods compare by reference.
    /// </summary>
    public PlayerInfo[] rosterPlayerInfos;
    public Player[] rosterPlayers;
    public string[] bowlingOrder;
    /// <summary>
    /// Bowling candidates; currentBowlerIndex and substituteBowlerIndex are positions in this
    /// array, not in rosterPlayers.
    /// </summary>
    public Player[] bowlers;

    public Player captain;
    public PlayerInfo captainPlayerInfo;
    /// <summary>
    /// Position of the captain in rosterPlayerInfos, as used by the constructor.
    /// </summary>
    public int captainIndex;
    public int[] preferredFieldArrangements;

    /// <summary>
    /// This attribute applies to flag only; smallFlag on the next line is not marked.
    /// </summary>
    [NonRuntimeSerializedField]
    public Sprite flag;
    public Sprite smallFlag;
    public int rank;
    public int wins;
    public int losses;
    public int matches;

    /* Arch rival is the team which is the favourite enemy of this team..played against each other more often
     */
    [NonSerialized()]
    public Team archRival;
    public int indexPos;

    public Player previousBatsman;
    public Player currentBatsman;
    /// <summary>
    /// The non-striker; updateBatsman swaps it with currentBatsman when the batsmen cross.
    /// </summary>
    public Player runner;
    public Player justCameToPitch;
    public Player dismissedPlayer;

    /// <summary>
    /// Scratch reference used only while swapping striker and runner in updateBatsman.
    /// </summary>
    Player temp;

    #region system variables
    [NonSerialized()]
    public Innings battingInnings1;
    [NonSerialized()]
    public Innings bowlingInnings1;
    [NonSerialized()]
    public Innings battingInnings2;
    [NonSerialized()]
    public Innings bowlingInnings2;
    public Player currentBowler;
    public Player wicketKeeper;
    /// <summary>
    /// Starting point for the cyclic search in getNewSubstituteBowler; exchangeBowlerFielder keeps
    /// it in step with the new bowler.
    /// </summary>
    public int currentBowlerIndex;
    #endregion

    #region Team()
    public Team() { }

    /// <summary>
    /// The constructor does not fill rosterPlayers, bowlers or captain, so those stay null until
    /// they are assigned elsewhere.
    /// </summary>
    public Team(string teamName, string fullName, PlayerInfo[] rosterPlayerInfos, string[] bowlingOrder, Sprite flag, Sprite smallFlag,
                int captainIndex = 0, int rank = 0, int wins = 0, int losses = 0, int matches = 0)
    {
        this.teamName = teamName;
        this.fullName = fullName;
        this.rosterPlayerInfos = rosterPlayerInfos;
        this.bowlingOrder = bowlingOrder;
        this.flag = flag;
        this.smallFlag = smallFlag;
        this.rank = rank;
        this.wins = wins;
        this.losses = losses;
        this.matches = matches;

        // captainIndex must be a valid index into rosterPlayerInfos, or this line throws.
        captainPlayerInfo = rosterPlayerInfos[captainIndex];
        this.captainIndex = captainIndex;
    }
    #endregion

    #region Utility functions
    public void setInnings()
    {

    }
    /// <summary>
    /// Matches on PlayerInfo.name, the short name, and returns true at the first hit.
    /// </summary>
    public bool hasPlayer(string playerName)
    {
        foreach (PlayerInfo info in this.rosterPlayerInfos)
        {
            if (info.name == playerName)
                return true;
        }
        return false;
    }

    public bool hasPlayer(Player player)
    {
        foreach (PlayerInfo info in this.rosterPlayerInfos)
        {
            if (info.name == player.info.name)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the first roster entry whose keyName equals key, or null when none match; the two
    /// lookups below work the same way on fullName and name.
    /// </summary>
    public PlayerInfo getPlayerInfoFromKey(string key)
    {
        foreach (PlayerInfo playerInfo in this.rosterPlayerInfos)
        {
            if (playerInfo.keyName == key)
                return playerInfo;
        }
        return null;
    }

    public PlayerInfo getPlayerInfoFromFullName(string fullName)
    {
        foreach (PlayerInfo playerInfo in this.rosterPlayerInfos)
        {
            if (playerInfo.fullName == fullName)
                return playerInfo;
        }
        return null;
    }

    public PlayerInfo getPlayerInfoFromShortName(string shortName)
    {
        foreach (PlayerInfo playerInfo in this.rosterPlayerInfos)
        {
            if (playerInfo.name == shortName)
                return playerInfo;
        }
        return null;
    }

    /// <summary>
    /// Relies on roles from assignDefaultBattingRoles: the first player still "unAssigned" and not
    /// out is next in. It returns null when none is left.
    /// </summary>
    public PlayerInfo getNextAvailableBatsman()
    {
        foreach (Player player in this.rosterPlayers)
        {
            if (player.playerRole == "unAssigned" && player.isOut == false)
            {
                return player.info;
            }
        }
        return null;
    }


    /// <summary>
    /// Sums totalRuns from both batting innings, skipping any innings or overManager that is null.
    /// For example, 210 and 145 give 355, and a single innings gives its own total.
    /// </summary>
    public int getTotalRunsScoredInAllInnings()
    {
        int totalRuns = 0;
        if (battingInnings1 != null)
            if (battingInnings1.overManager != null)
                totalRuns += battingInnings1.overManager.totalRuns;
        if (battingInnings2 != null)
            if (battingInnings2.overManager != null)
                totalRuns += battingInnings2.overManager.totalRuns;
        return totalRuns;
    }

    public Player getMoM()
    {
        // In a T20 for the opponent side, the pick comes from fakeData: bowlers[0] if it reports a
        // bowler, otherwise rosterPlayers[0]. momPoints are not used in that case.
        if (Match.mmd.gameMode.mode == Mode.T20 && this == Match.mmd.opponentTeam)
        {
            if (Match.mmd.fakeData.isBowlerMom())
                return bowlers[0];
            return rosterPlayers[0];
        }
        Player pMoM = rosterPlayers[0];
        // Strict greater-than means ties keep the earlier roster player.
        foreach (Player p in rosterPlayers)
        {
            if (p.momPoints > pMoM.momPoints)
                pMoM = p;
        }
        return pMoM;
    }
    #endregion

    #region roles
    /// <summary>
    /// Finds the roster player holding this exact PlayerInfo reference and makes it striker. If no
    /// player matches, nothing changes, and the previous striker's role is not altered.
    /// </summary>
    public void assignBatsmanRole(PlayerInfo batsmanInfo)
    {
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            if (rosterPlayers[i].info == batsmanInfo)
            {
                currentBatsman = rosterPlayers[i];
                currentBatsman.playerRole = "Batsman0";
                justCameToPitch = currentBatsman;
            }
        }
    }
    public void assignRunnerRole(PlayerInfo runnerInfo)
    {
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            if (rosterPlayers[i].info == runnerInfo)
            {
                runner = rosterPlayers[i];
                runner.playerRole = "Runner1";
                justCameToPitch = runner;
            }
        }
    }

    public void assignDefaultBattingRoles()
    {
        Debug.Log("Team: assignDefaultBattingRoles()");
        // Every player is cleared to "unAssigned" first, so getNextAvailableBatsman later sees
        // only those not yet given a role.
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            rosterPlayers[i].playerRole = "unAssigned";

        }
        // The striker is the first roster player with batting ability above -0.1, which in effect
        // is batting order.
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            if (rosterPlayers[i].info.ability.batting > -0.1f)
            {
                currentBatsman = rosterPlayers[i];
                currentBatsman.playerRole = "Batsman0";
                Debug.Log("batsman set to : " + currentBatsman.info.fullName, currentBatsman);
                break;
            }
        }
        // The runner is the next qualifying player other than the striker. If no second player
        // qualifies, runner keeps its previous value.
        foreach (Player player in this.rosterPlayers)
        {
            if (player.info.ability.batting > -0.1f && player != currentBatsman)
            {
                runner = player;
                runner.playerRole = "Runner1";
                Debug.Log("runner set to : " + runner.info.fullName, runner);
                break;
            }
        }
        // Picks a keeper at threshold 0.5 but sets no role; assignDefaultBowlingRoles uses 0.1 and
        // sets "wicketkeeper4".
        foreach (Player player in this.rosterPlayers)
        {
            if (player.info.ability.wicketKeeping > 0.5f)
            {
                wicketKeeper = player;
                break;
            }
        }
    }

    public int substituteBowlerIndex = 1; // this is guy who will bowl instead of wicket keeper or fielder3

    public void updateBatsman(BallChar bc)
    {
        currentBatsman.addPlayedBall(bc);
        // Batsmen cross on an odd, non-boundary run off a legal dismissal-free ball. For example,
        // 3 runs swap ends, while a four or a single with a wicket does not.
        if (!bc.isWicket && bc.runScore % 2 == 1 && !bc.reachedBoundary)
        {
            temp = currentBatsman;
            currentBatsman = runner;
            runner = temp;
            currentBatsman.playerRole = "Batsman0";
            runner.playerRole = "Runner1";
        }

        // A wicket skips the swap above, so this block can swap at most once. A run out after an
        // odd number of completed runs also leaves the batsmen crossed.
        if (bc.isWicket)
        {
            Match.mmd.currentInnings.wicketsFallen += 1;
            if (bc.outType == OUT_TYPE.RUNOUT && (bc.runScore % 2 == 1))
            {
                temp = currentBatsman;
                currentBatsman = runner;
                runner = temp;
                currentBatsman.playerRole = "Batsman0";
                runner.playerRole = "Runner1";
            }

        }
    }

    /// <summary>
    //For calculating MVP in  players which got runouts of player who is helpful in run outs
    /// </summary>
    public int getAllRunouts()
    {
        int runoutsCount = 0;
        foreach (Player player in this.rosterPlayers)
        {
            if (player.isOut && player.deliveryWhichGotUOut != null && player.deliveryWhichGotUOut.isWicket
                && player.deliveryWhichGotUOut.outType == OUT_TYPE.RUNOUT)
            {
                runoutsCount++;
            }
        }

        return runoutsCount;
    }

    Player[] nSortedBatsman = new Player[11];
    /// <summary>
    /// Copies the roster into a fresh 11-slot array and clamps n to 0..11. Pass i then puts the
    /// highest runsScored from i onward at slot i. Only the first n slots end up in descending
    /// order; the rest keep whatever order the swaps leave.
    /// </summary>
    public Player[] getFirstNSortedBatsman(int n)
    {
        nSortedBatsman = new Player[11];
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            nSortedBatsman[i] = rosterPlayers[i];
        }
        n = n < 0 ? 0 : n;
        n = n > nSortedBatsman.Length ? nSortedBatsman.Length : n;

        for (int i = 0; i < n; i++)
        {
            for (int j = i; j < nSortedBatsman.Length; j++)
            {
                if (nSortedBatsman[i].runsScored < nSortedBatsman[j].runsScored)
                {
                    Player t = nSortedBatsman[i];
                    nSortedBatsman[i] = nSortedBatsman[j];
                    nSortedBatsman[j] = t;
                }
            }
        }

        return nSortedBatsman;
    }

    Player[] nSortedBowler = new Player[11];
    /// <summary>
    /// Same partial sort as getFirstNSortedBatsman, but on rosterPlayers ranked by runsGiven
    /// descending, so the bowlers who conceded the most come first.
    /// </summary>
    public Player[] getFirstNSortedBowler(int n)
    {
        nSortedBowler = new Player[11];
        for (int i = 0; i < rosterPlayers.Length; i++)
        {
            nSortedBowler[i] = rosterPlayers[i];
        }
        n = n < 0 ? 0 : n;
        n = n > nSortedBowler.Length ? nSortedBowler.Length : n;

        for (int i = 0; i < n; i++)
        {
            for (int j = i; j < nSortedBowler.Length; j++)
            {
                if (nSortedBowler[i].runsGiven < nSortedBowler[j].runsGiven)
                {
                    Player t = nSortedBowler[i];
                    nSortedBowler[i] = nSortedBowler[j];
                    nSortedBowler[j] = t;
                }
            }
        }

        return nSortedBowler;
    }
    public Player[] getOrderedBowlerStats()
    {
        // Cloning keeps bowlers itself in its original order. The loop then does a full descending
        // sort by totalValidBallsBowled.
        Player[] arr = (Player[])bowlers.Clone();
        // set bowling order in the order of which bowler bowled most balls.
        for (int i = 0; i < arr.Length - 1; i++)
        {
            for (int j = i; j < arr.Length; j++)
            {
                if (arr[i].totalValidBallsBowled < arr[j].totalValidBallsBowled)
                {
                    Player t = arr[i];
                    arr[i] = arr[j];
                    arr[j] = t;
                }
            }
        }
        return arr;
    }
    public void assignDefaultBowlingRoles(Over currentOver)
    {
        int i = 0;

        // i ends one past the chosen bowler, because of the i++ before break, so the substitute
        // search below starts after it. If nobody bowls above 0.5, i reaches bowlers.Length and
        // currentBowler keeps its old value.
        foreach (Player bowler in this.bowlers)
        {
            if (bowler.info.ability.bowling > 0.5f)
            {
                currentBowler = bowler;
                currentBowler.playerRole = "Bowler2";
                currentOver.bowledBy = currentBowler;
                // The bowling side passed is -1 for a right-handed bowler and 1 otherwise.
                BowlerManager.bm.changeBowlingSide(currentBowler.info.isRightHandedBowler ? -1 : 1);
                currentBowlerIndex = i;
                i++;
                break;
            }
            i++;
        }

        foreach (Player player in this.rosterPlayers)
        {
            // The keeper is the first roster player with keeping above 0.1 who is not the chosen
            // bowler.
            if (player.info.ability.wicketKeeping > 0.1f 
                && player != currentBowler)
            {
                wicketKeeper = player;
                wicketKeeper.playerRole = "wicketkeeper4";
                break;
            }
        }
        // catch first bowling specialist in the team to act as backup for wicketKeeper/fielder
        // to bowl in place when they both are tired
        Player bowler1 = null;
        // Looks further down bowlers for a capable specialist other than the keeper and the
        // bowler. If none is found, substituteBowlerIndex keeps its previous value, which is 1
        // initially.
        while (i < bowlers.Length)
        {
            bowler1 = bowlers[i];
            if (bowler1.info.ability.bowling > 0.5f && bowler1 != wicketKeeper && bowler1 != currentBowler)
            {
                substituteBowlerIndex = i;
                break;
            }
            i++;
        }

        // Every remaining player, batting roles included, becomes "fielder3".
        foreach (Player player in this.rosterPlayers)
        {
            if (player == currentBowler || player == wicketKeeper) continue;
            player.playerRole = "fielder3";
        }
    }

    /* This method is used to just to change bowler from fielder to current bowler
     */
    public void changeToNextBowler(Over currentOver)
    {
        // The bowler for this over comes from the game mode's bowlingSequence keyed by overNo,
        // then the call is handed to the two-argument overload.
        int index = Match.mmd.gameMode.bowlingSequence.getBowlerIndex(currentOver.overNo);
        changeToNextBowler(currentOver, bowlers[index]);
    }


    /// <summary>
    /// Walks bowlers cyclically, starting after currentBowlerIndex and never revisiting it. A
    /// bowler qualifies if they are fielding, bowl above 0.5, are under the per-bowler over limit
    /// and are not the current substitute. The first match becomes the new substitute; otherwise
    /// the method returns null.
    /// </summary>
    public Player getNewSubstituteBowler()
    {
        int currentBowlerIndex = this.currentBowlerIndex;
        for (int i = 1; i < bowlers.Length; i++)
        {
            // Wraps the index round the end of the array. With 5 bowlers and currentBowlerIndex 3,
            // the order visited is 4, 0, 1, 2.
            int index = (i + currentBowlerIndex >= bowlers.Length) ? i + currentBowlerIndex - bowlers.Length : i + currentBowlerIndex;
            Player bowler = bowlers[index];
            if (bowler.playerRole == "fielder3" && bowler.info.ability.bowling > 0.5f && bowler.oversBowled < Match.mmd.overLimitPerBowler
                && bowler != bowlers[substituteBowlerIndex])
            {
                substituteBowlerIndex = index;
                return bowler;
            }
        }
        return null;
    }

    /// <summary>
    /// If the chosen bowler is already bowling, only the animator role and the over's bowledBy are
    /// refreshed. Otherwise the bowler and fielder swap places.
    /// </summary>
    public void changeToNextBowler(Over currentOver, Player p)
    {
        if (p == currentBowler)
        {
            currentBowler.assignAnimatorRole("Bowler2");
            currentOver.bowledBy = currentBowler;
            return;
        }

        exchangeBowlerFielder(currentOver, currentBowler, p);
    }

    public void exchangeBowlerFielder(Over currentOver, Player bowler, Player fielder)
    {
        int i = 0;
        // If the fielder is not found in bowlers, currentBowlerIndex becomes bowlers.Length.
        for (i = 0; i < this.bowlers.Length; i++)
        {
            if (bowlers[i] == fielder) break;
        }
        currentBowlerIndex = i;
        bowler.playerRole = "fielder3";
        fielder.playerRole = "Bowler2";
        // The outgoing bowler takes over the fielder's field position, and the position object is
        // pointed back at it. The fielder must therefore have a non-null fieldPosition.
        fielder.fieldPosition.player = bowler;
        bowler.fieldPosition = fielder.fieldPosition;
        fielder.fieldPosition = null;
        bowler.assignAnimatorRole("fielder3");
        bowler = fielder;
        currentBowler = fielder;
        bowler.assignAnimatorRole("Bowler2");
        bowler.assignAnimatorRole("Bowler2");
        currentOver.bowledBy = bowler;
    }

    public void updateBowler(BallChar bc, OverManagement om)
    {
        currentBowler.addBowledBallAndWicketsTaken(bc,om);
    }

    /// <summary>
    /// Resets every player's data and clears the live pointers. wicketKeeper and
    /// substituteBowlerIndex are left as they are.
    /// </summary>
    public void resetAllData()
    {
        foreach (Player player in this.rosterPlayers)
        {
            player.resetAllData();
        }
        currentBatsman = null;
        currentBowler = null;
        runner = null;
        previousBatsman = null;
        justCameToPitch = null;
        currentBowlerIndex = 0;
        dismissedPlayer = null;
    }

    /// <summary>
    /// Same pointer clearing as resetAllData, but each player moves to its 3rd-innings data instead
    /// of being fully reset.
    /// </summary>
    public void shiftTo3rdInningDataAllPlayers()
    {
        foreach (Player player in this.rosterPlayers)
        {
            player.shiftTo3rdInningData();
        }
        currentBatsman = null;
        currentBowler = null;
        runner = null;
        previousBatsman = null;
        justCameToPitch = null;
        currentBowlerIndex = 0;
        dismissedPlayer = null;
    }

    public int getNoOf100s()
    {
        int count = 0;
        foreach (Player player in this.rosterPlayers)
            if (player.runsScored >= 100)
                count++;
        return count;
    }

    /// <summary>
    /// Counts scores from 50 to 99 only, so a century is counted by getNoOf100s and not here.
    /// </summary>
    public int getNoOf50s()
    {
        int count = 0;
        foreach (Player player in this.rosterPlayers)
            if (player.runsScored >= 50 && player.runsScored < 100)
                count++;
        return count;
    }

    #endregion
}
#endregion

#region TeamPerInningData
class TeamPerInningData
{

}
#endregion

#region PlayerInningData
[System.Serializable]
[RuntimeSerializable(MemberSerializationMechanism = SerializationMechanism.IgnoreNonSerializableMembers)]
public class PlayerInningData
{
    //batting 
    public int runsScored = 0;
    public bool isOut = false;
    public string battingStatus;
    public int ballsFaced = 0;
    public int singlesTaken = 0;
    public int doublesTaken = 0;
    public int tripplesTaken = 0;
    public int foursHit = 0;
    public int sixesHit = 0;
    public BallChar deliveryWhichGotUOut = null;
    //bowling
    [RuntimeSerializeField]
    private int _totalValidBallsBowled = 0;
    [RuntimeSerializeField]
    private int _oversBowled = 0;
    [RuntimeSerializeField]
    private int _currentOverBallsBowled = 0;
    public int wicketsTaken = 0;
    public int runsGiven = 0;
    public int noBallsBowled = 0;
    public int wideBallsBowled = 0;
    public int maidenOversBowled = 0;
    public List<BallChar> deliveriesPlayed = new List<BallChar>(10);
    public List<BallChar> deliveriesBowled = new List<BallChar>(10);

    public PlayerInningData() { }

    public int boundariesHit
    {
        get
        {
            return foursHit + sixesHit;
        }
    }
    /// <summary>
    /// Setting valid balls recomputes whole overs and the balls in the current over. For example,
    /// 14 gives 2 overs and 2 balls.
    /// </summary>
    public int totalValidBallsBowled
    {
        set
        {
            _totalValidBallsBowled = value;
            _oversBowled = _totalValidBallsBowled / 6;
            _currentOverBallsBowled = _totalValidBallsBowled - (_oversBowled * 6);
        }
        get
        {
            return _totalValidBallsBowled;
        }
    }

    public int oversBowled
    {
        get
        {
            return _oversBowled;
        }
    }
    public int currentOverBallsBowled
    {
        get
        {
            return _currentOverBallsBowled;
        }
    }

    public void reset()
    {
        //all bowling information
        wicketsTaken = 0;
        runsGiven = 0;
        //batting information
        runsScored = 0;
        battingStatus = string.Empty;
        // Assigning through the property also zeroes oversBowled and currentOverBallsBowled.
        totalValidBallsBowled = 0;
        isOut = false;
        ballsFaced = 0;
        foursHit = 0;
        sixesHit = 0;
        singlesTaken = 0;
        doublesTaken = 0;
        tripplesTaken = 0;
        deliveryWhichGotUOut = null;
        //fielding information
        noBallsBowled = 0;
        wideBallsBowled = 0;
        maidenOversBowled = 0;

        deliveriesPlayed.Clear();
        deliveriesBowled.Clear();
    }
}
#endregion


public class MyInput: MonoBehaviour{
    
    
    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update(){}
	
}
