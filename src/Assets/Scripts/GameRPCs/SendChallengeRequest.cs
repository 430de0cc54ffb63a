using System;

// The payload of challenge_rpc.send_challenge: the sender's innings, the same fields as a completed challenge's.
[Serializable]
public class SendChallengeRequest : CompleteChallengeRequest
{
    public SendChallengeRequest(int runs_scored, int balls_faced, string user_id, int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s, int no_of_wkts, string state, string challenge_id, string match_id)
        : base(runs_scored, balls_faced, user_id, no_of_4s, no_of_6s, no_of_50s, no_of_100s, no_of_wkts, state, challenge_id, match_id)
    {
    }
}
