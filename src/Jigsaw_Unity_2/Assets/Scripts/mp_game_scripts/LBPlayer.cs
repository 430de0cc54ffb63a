using System;

// A leaderboard record: built from Nakama's record list, or read with JsonUtility from the leaderboard RPCs' answer.
[Serializable]
public class LBPlayer
{
    public string handle;
    public string lang;
    public string leaderboard_id;
    public string location;
    public long expires_at;
    public long score;
    public long rank;
    public string metadata;
    public string owner_id;

    // the boards rank players by the coins they won
    public long winnings { get { return score; } }

    public LBPlayer() { }

    public LBPlayer(string handle, string lang, string leaderboard_id, string location, long expires_at, long score, long rank, string metadata, string owner_id)
    {
        this.handle = handle;
        this.lang = lang;
        this.leaderboard_id = leaderboard_id;
        this.location = location;
        this.expires_at = expires_at;
        this.score = score;
        this.rank = rank;
        this.metadata = metadata;
        this.owner_id = owner_id;
    }
}
