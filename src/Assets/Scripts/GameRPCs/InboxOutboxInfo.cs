using System;

// Answer of challenge_rpc.get_inbox_outbox_info: how many challenges wait in the user's inbox and outbox.
[Serializable]
public class InboxOutboxInfo
{
    public int inbox_count;
    public int outbox_count;
}
