using System;

// A bot account: its Nakama user id and the custom id it logs in with.
[Serializable]
public class Bot
{
	public string user_id;
	public string login_id;
}
