// The user's stored team, bowling order and field plans (team-and-strategy record); the same record the bots store.
public class Strategy : BotStrategy
{
}
