using System;
using System.Collections.Generic;
using System.Linq;

// A tournament room as the server stores it (tournament record, JsonFx): its config, the joined teams' strategies,
// the fixtures and the points table. Times are epoch seconds.
[Serializable]
public class MpTournament
{
    public string tournament_id;
    public long start_at;
    public long ends_at;
    public Config config;
    public List<TStrategy> strategy = new List<TStrategy>();
    public List<MpMatch> matches = new List<MpMatch>();
    public List<Leaderboard> leaderboard = new List<Leaderboard>();

    public TStrategy getStrategy(string user_id)
    {
        return strategy.Find(s => s.user_id == user_id);
    }

    public Leaderboard getLeaderboardEntry(string user_id)
    {
        return leaderboard.Find(l => l.user_id == user_id);
    }

    // 1-based position in the points table (the callers keep it sorted by combined_points)
    public int getRank(string user_id)
    {
        return leaderboard.FindIndex(l => l.user_id == user_id) + 1;
    }

    public bool isAnyMatchPlayed()
    {
        return matches.Any(m => m.result != "notplayed");
    }

    // fixtures whose home side is a bot; playedOnly counts the ones already simulated
    public int getTotalBotMatches(bool playedOnly)
    {
        return matches.Count(m => strategy.Any(s => s.user_id == m.user_id && s.is_bot) && (!playedOnly || m.result != "notplayed"));
    }
}
