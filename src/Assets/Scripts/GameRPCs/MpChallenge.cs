using System;

// A one-to-one challenge as the server stores it (challenge record and challenge RPC answers, JsonFx).
// state: draft, started, accepted, completed, rejected, expired, forfeited. Times are epoch seconds.
[Serializable]
public class MpChallenge
{
    public string challenge_id;
    public string state;
    public long started_at;
    public long expired_at;
    public ChallengeConfig c_config;
    public ChallengeUser c_sender;
    public ChallengeUser c_receiver;

    [Serializable]
    public class ChallengeConfig
    {
        public int no_of_overs;
        public int challenge_fee;
        public int winner_reward;
        public string difficulty;
        public int maxOvers_per_bowler;
        public BowlingSequence bowling_seq;
    }

    // one side of the challenge: its team, its innings and its reward (claim_status: available, claimed)
    [Serializable]
    public class ChallengeUser
    {
        public string user_id;
        public string team_name;
        public string team_logo;
        public bool is_bot;
        public Strategy strategy;
        public ChallengeMatch challenge_match;
        public int reward;
        public string claim_status;
        public long claim_expires_at;
    }

    // result: won, lose, tie; target is the runs this side scored
    [Serializable]
    public class ChallengeMatch
    {
        public string match_id;
        public string result;
        public int target;
        public int no_of_wkts;
        public int balls_faced;
    }
}
