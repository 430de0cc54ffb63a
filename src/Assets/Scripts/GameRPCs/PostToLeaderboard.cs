using System;

// The payload of tournament_rpc.post_to_leaderboard: both sides' innings of a tournament fixture and its result line.
[Serializable]
public class PostToLeaderboard
{
    public User user;
    public Ai ai;
    public string status;
    public string tournament_id;
    public string match_id;

    public PostToLeaderboard() { }

    public PostToLeaderboard(User user, Ai ai, string status, string tournament_id, string match_id)
    {
        this.user = user;
        this.ai = ai;
        this.status = status;
        this.tournament_id = tournament_id;
        this.match_id = match_id;
    }

    // a fixture the user left unplayed (quit or closed the game mid-match) counts as lost with no runs
    public static PostToLeaderboard getNewForfeitedInstance(MpMatch match, string tournament_id)
    {
        return new PostToLeaderboard(User.getNewZeroedInstance(match.user_id), Ai.getNewZeroedInstance(match.ai_id), "LOST (MATCH FORFEITED)", tournament_id, match.match_id);
    }
}
