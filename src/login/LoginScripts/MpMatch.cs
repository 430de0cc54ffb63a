using System;

// A tournament fixture: user_id bats at home against ai_id. match_type is "normal" or a rematch;
// result is "notplayed" until posted ("forfeit" when given up); status is the result line shown.
[Serializable]
public class MpMatch
{
    public string match_id;
    public string user_id;
    public string ai_id;
    public string match_type;
    public string result;
    public string status;
}
