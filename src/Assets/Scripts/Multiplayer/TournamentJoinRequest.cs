using System;
using System.Collections.Generic;

// The payload of tournament_rpc.join_tournament: the matched users (bots filling the empty places), the room's name and the match id.
[Serializable]
public class TournamentJoinRequest
{
    public List<string> user_ids;
    public string tournament_name;
    public string match_id;

    public TournamentJoinRequest(List<string> user_ids, string tournament_name, string match_id)
    {
        this.user_ids = user_ids;
        this.tournament_name = tournament_name;
        this.match_id = match_id;
    }
}
