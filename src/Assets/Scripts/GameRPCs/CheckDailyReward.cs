using System;

// Answer of daily_reward_rpc.check_daily_reward: whether today's bonus can be collected, its coins, and when the next one is due (epoch seconds).
[Serializable]
public class CheckDailyReward
{
    public bool is_available;
    public int reward;
    public long available_at;
}
