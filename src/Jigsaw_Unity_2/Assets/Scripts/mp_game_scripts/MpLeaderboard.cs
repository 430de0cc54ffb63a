using System;
using System.Collections.Generic;

// One page of a Nakama leaderboard (daily/weekly/monthly winnings) as DataStorage and GameRPCs build it.
[Serializable]
public class MpLeaderboard
{
    public List<LBPlayer> LbPlayers = new List<LBPlayer>();
}
