/*
 * Shows the multiplayer challenge mailbox with inbox and outbox tabs, using a pool of row items
 * that grows by cloning the first row. show resets state and opens the inbox. showInbox and
 * showOutbox switch panels and ask MpMailFetcher for challenges, then in the callback resize the
 * pool to the count and hand each challenge to its row. fetchOutboxChallenges is a coroutine that
 * requests outbox challenges by id in batches of ten and waits for all of them. It then passes the
 * list through BotSimulator.refreshOutbox before drawing. hide refreshes the mailbox count and
 * menu buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nakama;
using UnityEngine;
using UnityEngine.UI;

public class MPMailBoxScreen : MonoBehaviour
{
    [Header("GameObject")]
    public GameObject inboxPanel;
    public GameObject outboxPanel;

    [Header("Tab")]
    public TabsV2 tab;

    [Header("All Inbox Items")]
    public List<MpInboxItem> inboxItems = new List<MpInboxItem>();

    [Header("All Oyutbox Items")]
    public List<MpOutboxItem> outboxItems = new List<MpOutboxItem>();

    public List<MpChallenge> inboxChallenges;
    public List<MpChallenge> outboxChallenges;

    string showInboxState = "notCalled";
    float lastInboxCalledAt = -1000000;

    float fetchCompletedat = -1000 * 10000;
    /// <summary>
    /// Set in Awake, so the most recently awakened screen is the one others reach.
    /// </summary>
    public static MPMailBoxScreen instance;

    public bool refreshMenuUI = false;

    private void Awake() {
        instance = this;
        showInboxState = "notCalled";
    }

    private void Start()
    {
        showInboxState = "notCalled";
    }

    public void show()
    {
        refreshMenuUI = false;
        showInboxState = "notCalled";
        lastInboxCalledAt = -100000;
        // Hides every inbox row until the fetch callback supplies the real count, so rows from an
        // earlier opening are not left showing.
        generateViewInbox(0);
        showInbox();
    }

    public void showInbox()
    {
        tab.Tapped(0);
        outboxPanel.SetActive(false);
        inboxPanel.SetActive(true);
        Debug.LogError("showInbox user " + NkSessionMgr.mgr.userId);
        Debug.LogError("showInbox client " + NkSessionMgr.mgr._client);

        MpMailFetcher.fetcher.updateInboxChallenges((List<MpChallenge> challenges) =>
        {
            // Reads the list kept by the fetcher rather than the callback's own argument.
            inboxChallenges = MpMailFetcher.fetcher.inboxFetcher.inboxChallenges;
            generateViewInbox(inboxChallenges.Count);
            setInboxData(inboxChallenges);
        });
    }

    public void showOutbox()
    {
        tab.Tapped(1);
        inboxPanel.SetActive(false);
        outboxPanel.SetActive(true);
        Debug.LogError("showOutbox ");
        
        MpMailFetcher.fetcher.updateOutboxChallenges((List<MpChallenge> challenges) =>
        {
            outboxChallenges = MpMailFetcher.fetcher.outboxFetcher.outboxChallenges;
            generateViewOutbox(outboxChallenges.Count);
            setOutboxData(outboxChallenges);
        });
        
        Debug.LogError("showOutbox down");
    }

    /// <summary>
    /// Assumes inboxItems holds at least data.Count rows, which generateViewInbox guarantees when
    /// it runs first with the same count.
    /// </summary>
    private void setInboxData(List<MpChallenge> data)
    {
        for (int i = 0; i < data.Count; i++)
        {          
            inboxItems[i].setData(data[i]);
        }
    }

    private void setOutboxData(List<MpChallenge> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            outboxItems[i].setData(data[i]);
        }
    }

    #region generateView
    /// <summary>
    /// Below the pool size, the first count rows are shown and the rest hidden. Otherwise all
    /// existing rows are shown and row 0 is cloned under the same parent for each extra. For
    /// example, with 3 rows and count 5, rows 0 to 2 are activated and two clones are added.
    /// inboxItems must hold at least one row for cloning.
    /// </summary>
    private void generateViewInbox(int count)
    {
        Debug.LogError("generateViewInbox " + count);
        if (count < inboxItems.Count)
        {
            for (int i = 0; i < inboxItems.Count; i++)
            {
                if (i < count)
                {
                    inboxItems[i].gameObject.SetActive(true);
                }
                else
                {
                    inboxItems[i].gameObject.SetActive(false);
                }
            }
        }

        else
        {
            for (int i = 0; i < count; i++)
            {
                if (i < inboxItems.Count)
                {
                    inboxItems[i].transform.gameObject.SetActive(true);
                }
                else
                {
                    // Passing false keeps the clone's local layout values relative to the shared
                    // parent.
                    var dummy = Instantiate(inboxItems[0].gameObject, inboxItems[0].transform.parent, false);
                    inboxItems.Add(dummy.GetComponent<MpInboxItem>());
                }
            }
        }
    }

    /// <summary>
    /// Same pooling rules as generateViewInbox, applied to the outbox rows.
    /// </summary>
    private void generateViewOutbox(int count)
    {
        Debug.LogError("generateViewOutbox " + count);
        if (count < outboxItems.Count)
        {
            for (int i = 0; i < outboxItems.Count; i++)
            {
                if (i < count)
                {
                    outboxItems[i].gameObject.SetActive(true);
                }
                else
                {
                    outboxItems[i].gameObject.SetActive(false);
                }
            }
        }

        else
        {
            for (int i = 0; i < count; i++)
            {
                if (i < outboxItems.Count)
                {
                    outboxItems[i].transform.gameObject.SetActive(true);
                }
                else
                {
                    var dummy = Instantiate(outboxItems[0].gameObject, outboxItems[0].transform.parent, false);
                    outboxItems.Add(dummy.GetComponent<MpOutboxItem>());
                }
            }
        }
    }
    #endregion 

    public void hide()
    {
        // The mailbox count and the menu buttons are refreshed so they reflect challenges handled
        // while the screen was open.
        LoadGameMenu.instance.setMailBoxCount();
        gameObject.SetActive(false);
        MainMenuMyChallengesButtonUI.instance.refreshData();
        if(MainMenuLeaderboardButtonUI.instance != null)
        {
            MainMenuLeaderboardButtonUI.instance.refreshData();
        }
    }

    public IEnumerator fetchOutboxChallenges(List<string> chalengeIds)
    {
        int remainingCount = chalengeIds.Count;
        Debug.Log("remainingCount" + remainingCount);
        MpChallenge[] challengeArr = new MpChallenge[remainingCount];
        bool[] isDone = new bool[remainingCount];
        // Each pass takes the range [s, i), where i moves 10 ahead capped at the list size. For
        // example, 23 ids give [0,10), [10,20) and [20,23). start and end are copied into locals
        // so each callback keeps its own batch bounds.
        for(int i=0, s=0; i<chalengeIds.Count;)
        {
            s = i;
            i = i + 10;
            if(i >= chalengeIds.Count)
            {
                i = chalengeIds.Count;
            }
            List<string> reqChallenges = chalengeIds.GetRange(s, i - s);
            int start = s;
            int end = i;
            
            DataStorage.fetchOutboxFromIds(
                NkSessionMgr.mgr._client, 
                NkSessionMgr.mgr.userId,
                reqChallenges,
                (List<MpChallenge> mpChallenges) => {
                    Debug.Log("fetched Outbox Times sno" + end + "  " + JsonUtility.ToJson(mpChallenges));
                    // Results are stored at start plus their position in the batch, which relies
                    // on the reply keeping the requested order.
                    for(int j=0; j< mpChallenges.Count; j++)
                    {
                        challengeArr[j+start] = mpChallenges[j];
                        isDone[j+start] = true;
                        Debug.Log("fetched Outbox " + (j+start));
                    }
                },
                (Nakama.INError err) => {
                    Debug.Log("fetched Outbox error");
                }
            );
            
            // Waits 0.1 seconds between batch requests.
            yield return new WaitForSeconds(0.1f);
            if (i == chalengeIds.Count)
            {

                break;
            }
        }
        Debug.Log("breaked");
        // Checks once a second, at most five times, whether every slot has arrived. A batch that
        // finishes during the last wait is not rechecked and counts as a timeout. An empty id list
        // passes the first check at once.
        int timeOut = 5;
        while(timeOut > 0)
        {
            int i = 0;
            for(; i<isDone.Length; i++)
            {
                if (!isDone[i])
                {
                    Debug.Log("!done " + i + "count" + isDone.Length);
                    break;
                }
            }
            if(i >= isDone.Length)
            {
                Debug.Log("break Outbox");
                break;
            }
            timeOut--;
            yield return new WaitForSeconds(1);
            Debug.Log("in while");
        }

        if(timeOut > 0)
        {
            // A non-zero timeOut here means every slot was filled before the wait ran out.
            outboxChallenges = new List<MpChallenge>(remainingCount);
            foreach (MpChallenge t in challengeArr)
            {
                outboxChallenges.Add(t);
            }
            BotSimulator.refreshOutbox(outboxChallenges,() => {
                Debug.LogError("success outbox " + outboxChallenges.Count);
                generateViewOutbox(outboxChallenges.Count);
                setOutboxData(outboxChallenges);
            });

        }
        else
        {
            // On timeout, all outbox rows are hidden instead of drawing a partial list.
            generateViewOutbox(0);
        }
    }
}
