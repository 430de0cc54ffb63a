using UnityEngine;
using UnityEngine.UI;

// The main menu's "my challenges" button: the number of challenges waiting in the inbox and the outbox.
public class MainMenuMyChallengesButtonUI : MonoBehaviour
{
    public static MainMenuMyChallengesButtonUI instance;
    public Text inboxCountText;
    public Text outboxCountText;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        refreshData();
    }

    public void refreshData()
    {
        if (NkSessionMgr.mgr == null || NkSessionMgr.mgr._session == null)
            return;
        GameRPCs.instance.RPC_GetInboxOutboxInfo(NkSessionMgr.mgr._client, (InboxOutboxInfo info) =>
        {
            inboxCountText.text = info.inbox_count.ToString();
            outboxCountText.text = info.outbox_count.ToString();
        }, (Nakama.INError error) =>
        {
            Debug.Log("MainMenuMyChallengesButtonUI:refreshData()>>    " + error.Message);
        });
    }
}
