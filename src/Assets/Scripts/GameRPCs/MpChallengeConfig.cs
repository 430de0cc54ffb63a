using System;
using System.Collections.Generic;

// Challenge settings from the server (challenge_config_rpc.get_config): the overs and entry fees a player may pick,
// how long matchmaking waits (seconds) and the winner's reward.
[Serializable]
public class MpChallengeConfig
{
    public List<int> allowed_overs = new List<int>();
    public List<int> challenge_fee = new List<int>();
    public int waiting_duration;
    public int winner_reward;
}
