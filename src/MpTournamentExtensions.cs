using System.Linq;

namespace Common
{
    // A tournament's state as the user's tournament list shows it: finished or not, the user's fixtures left, a fixture by id.
    public static class MpTournamentExtensions
    {
        public static bool HasTournamentFnished(this MpTournament t)
        {
            return t.ends_at * 1000 - ServerTime.instance.serverTimeEpoc <= 0;
        }

        public static int getLeftMatches(this MpTournament t, string user_id)
        {
            return t.matches.Count(m => m.user_id == user_id && m.result == "notplayed");
        }

        public static MpMatch getMatch(this MpTournament t, string match_id)
        {
            return t.matches.Find(m => m.match_id == match_id);
        }
    }
}
