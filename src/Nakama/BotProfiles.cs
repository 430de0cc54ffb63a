using System;
using System.Collections.Generic;
using System.Linq;

// The bot accounts stored on the server (bots record), cached in PlayerPrefs as JSON.
[Serializable]
public class BotProfiles
{
	public List<Bot> bots = new List<Bot>();

	// up to count different bots, picked at random
	public Bot[] getBots(int count)
	{
		return bots.OrderBy(b => UnityEngine.Random.value).Take(count).ToArray();
	}
}
