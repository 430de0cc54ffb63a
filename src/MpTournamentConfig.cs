using System;
using System.Collections.Generic;

// The tournament rooms on offer (tournament_config_rpc.get_config), cached in PlayerPrefs as JSON.
[Serializable]
public class MpTournamentConfig
{
    public List<Config> tournament_config = new List<Config>();
}
