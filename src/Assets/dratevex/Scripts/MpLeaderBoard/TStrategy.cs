// A joined team's strategy inside a tournament record: whose it is, its name and logo, and whether it is a bot.
public class TStrategy : BotStrategy
{
    public string user_id;
    public string team_name;
    public string team_logo;
    public bool is_bot;
}
