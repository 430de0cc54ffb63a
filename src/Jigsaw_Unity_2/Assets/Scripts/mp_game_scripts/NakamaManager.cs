// Names of the game's storage records and leaderboards on the Nakama server, and the version of the user's
// team-and-strategy record last read or written (sent back with the next update, as Nakama's storage asks).
public class NakamaManager
{
    public static NakamaManager instance = new NakamaManager();

    public const string Bucket = "cricket";
    public const string Team_Collection = "team";
    public const string Team_Strategy_Record = "team_strategy";
    public const string Active_Tournament_Collection = "active_tournaments";
    public const string Tournament_Collection = "tournaments";
    public const string Tournament_History_Collection = "tournament_history";
    public const string Wallet_Collection = "wallet";
    public const string Wallet_Record = "wallet";
    public const string Users_Stats_Collection = "users_stats";
    public const string User_Stats_Record = "user_stats";
    public const string Bots_Collection = "bots";
    public const string Bots_Record = "bot_profiles";
    public const string Challenge_Collection = "challenges";
    public const string Inbox_Collection = "inbox";
    public const string Inbox_Record = "inbox";
    public const string Outbox_Collection = "outbox";
    public const string Outbox_Record = "outbox";

    public const string Daily_Based_LB = "daily_based_leaderboard";
    public const string Weekly_Based_LB = "weekly_based_leaderboard";
    public const string Monthly_Based_LB = "monthly_based_leaderboard";

    public string team_strategy_version = string.Empty;
}
