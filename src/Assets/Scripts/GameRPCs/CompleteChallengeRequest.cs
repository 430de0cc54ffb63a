using System;

// The payload of challenge_rpc.complete_challenge: the receiver's innings in a challenge match.
[Serializable]
public class CompleteChallengeRequest
{
    public int runs_scored;
    public int balls_faced;
    public string user_id;
    public int no_of_4s;
    public int no_of_6s;
    public int no_of_50s;
    public int no_of_100s;
    public int no_of_wkts;
    public string state;
    public string challenge_id;
    public string match_id;

    public CompleteChallengeRequest(int runs_scored, int balls_faced, string user_id, int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s, int no_of_wkts, string state, string challenge_id, string match_id)
    {
        this.runs_scored = runs_scored;
        this.balls_faced = balls_faced;
        this.user_id = user_id;
        this.no_of_4s = no_of_4s;
        this.no_of_6s = no_of_6s;
        this.no_of_50s = no_of_50s;
        this.no_of_100s = no_of_100s;
        this.no_of_wkts = no_of_wkts;
        this.state = state;
        this.challenge_id = challenge_id;
        this.match_id = match_id;
    }
}
