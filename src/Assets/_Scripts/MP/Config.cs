using System;
using System.Collections.Generic;

// A tournament room's settings from the server (tournament_config_rpc.get_config, and inside each tournament record):
// players per room, entry fee, prize pot and its split, match settings, and the wait and play durations (seconds).
[Serializable]
public class Config
{
    public string name;
    public int no_of_user;
    public long entry_fee;
    public int total_pot;
    public List<int> winning_amount = new List<int>();
    public string difficulty;
    public int mode;
    public int no_of_overs;
    public int over_limit_per_bowler;
    public BowlingSequence bowling_seq;
    public int waiting_duration;
    public int tournament_duration;
}
