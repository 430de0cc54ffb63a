using System;
using System.Collections.Generic;

// The payload of challenge_rpc.create_challenge: sender and receiver ids, entry fee, match id, overs and difficulty.
[Serializable]
public class CreateChallengeRequest
{
    public List<string> user_ids;
    public int challenge_fee;
    public string match_id;
    public int no_of_overs;
    public string difficulty;

    public CreateChallengeRequest(List<string> user_ids, int challenge_fee, string match_id, int no_of_overs, string difficulty)
    {
        this.user_ids = user_ids;
        this.challenge_fee = challenge_fee;
        this.match_id = match_id;
        this.no_of_overs = no_of_overs;
        this.difficulty = difficulty;
    }
}
