// Image urls of the prizes of the daily, weekly and monthly leaderboard campaigns (set when the campaigns' rewards arrive).
public static class RewardsUrl
{
    public static string dailyRewardImageStr;
    public static string weeklyRewardImageStr;
    public static string monthlyRewardImageStr;
}
