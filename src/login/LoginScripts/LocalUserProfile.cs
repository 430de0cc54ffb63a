using System;
using System.Collections.Generic;

// The logged-in user's profile (team name is the Nakama handle; logo, bot flag and advertising ids are in its metadata).
// Screens listen to onUpdate; Dirty() tells them it changed.
[Serializable]
public class LocalUserProfile
{
    public bool is_bot;
    public string team_name;
    public string team_logo;
    public List<string> google_advert_ids;
    public long created_at;

    public event Action<LocalUserProfile> onUpdate;

    public LocalUserProfile(bool is_bot, string team_name, string team_logo, List<string> google_advert_ids, long created_at)
    {
        this.is_bot = is_bot;
        this.team_name = team_name;
        this.team_logo = team_logo;
        this.google_advert_ids = google_advert_ids;
        this.created_at = created_at;
    }

    public void setData(LocalUserProfile p)
    {
        is_bot = p.is_bot;
        team_name = p.team_name;
        team_logo = p.team_logo;
        google_advert_ids = p.google_advert_ids;
        created_at = p.created_at;
    }

    public void Dirty()
    {
        if (onUpdate != null)
        {
            onUpdate(this);
        }
    }

    public void removeUpdateListners()
    {
        onUpdate = null;
    }
}
