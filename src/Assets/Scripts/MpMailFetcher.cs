/*
 * Keeps cached inbox and outbox challenge lists and refreshes them from the server when the cache
 * is more than 30 seconds old. MpMailFetcher is a persistent singleton that forwards calls to one
 * InboxFetcher and one OutboxFetcher and hosts their coroutines. A pull fetches the challenge ids,
 * requests the challenges in batches of ten, waits for every slot to be filled, and only then
 * replaces the cached list. Outbox results also pass through BotSimulator.refreshOutbox. A caller
 * gets the cached list either at once or when a pull finishes, and only the most recent caller's
 * callback is kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Nakama;


public class MpMailFetcher : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the fetcher that woke last is the one kept here.
    /// </summary>
    public static MpMailFetcher fetcher;

    public InboxFetcher inboxFetcher;
    public OutboxFetcher outboxFetcher;

    void Awake()
    {
        fetcher = this;
        // Keeps the component alive across scene loads. The fetchers are built only once, so their
        // flags and cached lists also carry over from scene to scene.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(gameObject);

        // Both fetchers receive this component so they can run coroutines on it.
        inboxFetcher = new InboxFetcher(this);
        outboxFetcher = new OutboxFetcher(this);
    }

    public void updateInboxChallenges(Action<List<MpChallenge>> callback)
    {
        inboxFetcher.updateInboxChallenges(callback);
    }

    /// <summary>
    /// Patches the cached inbox in place without starting a pull.
    /// </summary>
    public void recivedUpdatedInboxChallenge(MpChallenge updatedInboxChallenge)
    {
        inboxFetcher.recivedUpdatedChallenge(updatedInboxChallenge);
    }

    public void updateOutboxChallenges(Action<List<MpChallenge>> callback)
    {
        outboxFetcher.updateOutboxChallenges(callback);
    }

    public void recivedUpdatedOutboxChallenge(MpChallenge updatedOutboxChallenge)
    {
        outboxFetcher.recivedUpdatedChallenge(updatedOutboxChallenge);
    }


}
public class InboxFetcher
{

    /// <summary>
    /// Host used only to start the fetchChallenges coroutine.
    /// </summary>
    private MonoBehaviour mb;

    /// <summary>
    /// Replaced as a whole on each successful pull; recivedUpdatedChallenge edits entries in
    /// between.
    /// </summary>
    public List<MpChallenge> inboxChallenges = new List<MpChallenge>();

    /// <summary>
    /// Stays true after the first success, so after that only the 30-second age check can trigger a
    /// pull.
    /// </summary>
    public bool firstSuccessfulPullOnScene;
    public bool pullInProgress;
    public float pullStartedAt;
    /// <summary>
    /// Holds Time.realtimeSinceStartup at the last success, not an elapsed time. The large negative
    /// start values make the first age checks exceed both thresholds.
    /// </summary>
    public float timeSinceLastSuccessfulPull;

    /// <summary>
    /// Overwritten by every update call, so a finishing pull reports to the latest caller.
    /// </summary>
    private Action<List<MpChallenge>> callback;
    private Action success;
    private Action failed;

    public InboxFetcher(MonoBehaviour mb)
    {
        this.mb = mb;
        firstSuccessfulPullOnScene = false;
        pullInProgress = false;
        pullStartedAt = -100000000;
        timeSinceLastSuccessfulPull = -1000000;
    }

    /// <summary>
    /// A pull running for more than 40 s is started again. A more recent pull, or a success under
    /// 30 s old, returns the cached list at once. For example, after a success at 100 s, a call at
    /// 125 s gets the cache and a call at 131 s pulls again.
    /// </summary>
    public void updateInboxChallenges(Action<List<MpChallenge>> callback)
    {
        this.callback = callback;
        if (pullInProgress)
        {
            if (Time.realtimeSinceStartup - pullStartedAt > 40)
            {
                pull();
            }
            else
            {
                callback(inboxChallenges);
            }
        }
        else if (!firstSuccessfulPullOnScene)
        {
            pull();
        }
        else if (Time.realtimeSinceStartup - timeSinceLastSuccessfulPull > 30)
        {
            pull();
        }
        else
        {
            callback(inboxChallenges);
        }
    }

    /// <summary>
    /// Replaces every cached entry with the same challenge_id; an unknown id is ignored, not added.
    /// </summary>
    public void recivedUpdatedChallenge(MpChallenge updatedInboxChallenge)
    {
        Debug.Log("recivedUpdatedChallenge():: recived inbox challenge " + updatedInboxChallenge.challenge_id);
        for (int i = 0; i < inboxChallenges.Count; i++)
        {
            if (inboxChallenges[i].challenge_id == updatedInboxChallenge.challenge_id)
            {
                inboxChallenges[i] = updatedInboxChallenge;
            }
        }
    }

    //private callmethods
    private void pull()
    {
        // Set before fetching, so calls made during the fetch reuse the cache instead of starting
        // another pull, unless 40 s pass.
        pullInProgress = true;
        pullStartedAt = Time.realtimeSinceStartup;
        fetchInbox(()=> {
            pullInProgress = false;
            timeSinceLastSuccessfulPull = Time.realtimeSinceStartup;
            firstSuccessfulPullOnScene = true;
            callback(inboxChallenges);
        }, ()=> {
            pullInProgress = false;
            callback(inboxChallenges);
        });
    }

    private void fetchInbox(Action success, Action failed)
    {
        // fetchChallenges calls these fields rather than parameters, so it uses the pair stored
        // most recently.
        this.success = success;
        this.failed = failed;

        DataStorage.fetchAllInboxChallengeIds(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, data =>
        {
            mb.StartCoroutine(fetchChallenges(data));
        }, error =>
        {
            Debug.Log("errorFetchingInbox ");
            failed();
        });
    }

    /// <summary>
    /// Splits the ids into windows of ten and requests each window 0.1 s after the previous one.
    /// For 23 ids, the windows are [0,10), [10,20) and [20,23). Each response fills its slots, and
    /// a poll then checks isDone once a second until every slot is set.
    /// </summary>
    private IEnumerator fetchChallenges(List<string> chalengeIds)
    {
        int challengeCount = chalengeIds.Count;
        MpChallenge[] challengeArr = new MpChallenge[challengeCount];
        bool[] isDone = new bool[challengeCount];
        {
            int ei = 0;
            int s = 0;
            while (ei < challengeCount)
            {
                s = ei;
                ei += 10;
                // Clamps the last window to the end of the id list.
                if (ei >= challengeCount)
                {
                    ei = challengeCount;
                }

                List<string> reqChallenges = chalengeIds.GetRange(s, ei - s);

                // Copies of the window start and end for the callback, because s and ei keep
                // changing as the loop goes on.
                int start = s;
                int end = ei;

                DataStorage.fetchInboxFromIds(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, reqChallenges, mpChallenges =>
                {
                    Debug.Log("fetched Inbox Times sno" + ei);
                    for (int j = 0; j < mpChallenges.Count; j++)
                    {
                        // Slots are filled by position within the window, so a response with fewer
                        // challenges than requested leaves slots unset.
                        challengeArr[j + start] = mpChallenges[j];
                        isDone[j + start] = true;
                        Debug.Log("fetched Inbox " + (j + start));
                    }
                }, err =>
                {
                    // A batch error only logs; its slots stay false, so the wait below runs out
                    // and failed is called.
                    Debug.Log("fetched Inbox error");
                });
                yield return new WaitForSeconds(0.1f);
                if (ei == challengeCount)
                    break;
            }
        }

        // With all slots set, the loop breaks before decrementing, so timeOut stays positive.
        // Otherwise it polls up to 11 times, one second apart, and ends at 0. With zero ids,
        // isDone is empty and success is reached at once with an empty list.
        int timeOut = 11;

        while (timeOut > 0)
        {
            int i;
            for (i = 0; i < isDone.Length; i++)
            {
                if (!isDone[i])
                {
                    break;
                }
            }
            if (i >= isDone.Length)
            {
                break;
            }
            timeOut--;
            yield return new WaitForSeconds(1);
        }

        if (timeOut > 0)
        {
            // The cache is replaced only after every slot has been filled.
            inboxChallenges = new List<MpChallenge>(challengeCount);
            foreach (var c in challengeArr)
            {
                inboxChallenges.Add(c);
            }
            success();
        }
        else
        {
            failed();
        }
    }
}
/// <summary>
/// Mirrors InboxFetcher for outbox challenges, using the outbox storage calls.
/// </summary>
public class OutboxFetcher
{

    private MonoBehaviour mb;

    public List<MpChallenge> outboxChallenges = new List<MpChallenge>();

    public bool firstSuccessfulPullOnScene;
    public bool pullInProgress;
    public float pullStartedAt;
    public float timeSinceLastSuccessfulPull;

    private Action<List<MpChallenge>> callback;
    private Action success;
    private Action failed;

    public OutboxFetcher(MonoBehaviour mb)
    {
        this.mb = mb;
        firstSuccessfulPullOnScene = false;
        pullInProgress = false;
        pullStartedAt = -100000000;
        timeSinceLastSuccessfulPull = -1000000;
    }

    /// <summary>
    /// Same throttling as the inbox: a pull older than 40 s restarts, and a cache older than 30 s
    /// is refreshed.
    /// </summary>
    public void updateOutboxChallenges(Action<List<MpChallenge>> callback)
    {
        this.callback = callback;
        if (pullInProgress)
        {
            if (Time.realtimeSinceStartup - pullStartedAt > 40)
            {
                pull();
            }
            else
            {
                callback(outboxChallenges);
            }
        }
        else if (!firstSuccessfulPullOnScene)
        {
            pull();
        }
        else if (Time.realtimeSinceStartup - timeSinceLastSuccessfulPull > 30)
        {
            pull();
        }
        else
        {
            callback(outboxChallenges);
        }
    }

    public void recivedUpdatedChallenge(MpChallenge updatedOutboxChallenge)
    {

        Debug.Log("recivedUpdatedChallenge():: recived outbox challenge " + updatedOutboxChallenge.challenge_id);
        for (int i = 0; i < outboxChallenges.Count; i++)
        {
            if (outboxChallenges[i].challenge_id == updatedOutboxChallenge.challenge_id)
            {
                outboxChallenges[i] = updatedOutboxChallenge;
            }
        }

    }

    private void pull()
    {
        pullInProgress = true;
        pullStartedAt = Time.realtimeSinceStartup;
        fetchOutbox(()=> {
            pullInProgress = false;
            timeSinceLastSuccessfulPull = Time.realtimeSinceStartup;
            firstSuccessfulPullOnScene = true;
            callback(outboxChallenges);
        }, ()=> {
            pullInProgress = false;
            callback(outboxChallenges);
        });
    }

    private void fetchOutbox(Action success, Action failed)
    {
        this.success = success;
        this.failed = failed;

        DataStorage.fetchOutboxChallengeIds(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, data =>
        {
            mb.StartCoroutine(fetchChallenges(data));
        }, error =>
        {
            Debug.Log("errorFetchingOutbox ");
            failed();
        });
    }

    private IEnumerator fetchChallenges(List<string> chalengeIds)
    {
        int challengeCount = chalengeIds.Count;
        MpChallenge[] challengeArr = new MpChallenge[challengeCount];
        bool[] isDone = new bool[challengeCount];
        {
            int ei = 0;
            int s = 0;
            while (ei < challengeCount)
            {
                s = ei;
                ei += 10;
                if (ei >= challengeCount)
                {
                    ei = challengeCount;
                }

                List<string> reqChallenges = chalengeIds.GetRange(s, ei - s);

                int start = s;
                int end = ei;

                // Same batching and slot filling as the inbox, using fetchOutboxFromIds.
                DataStorage.fetchOutboxFromIds(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, reqChallenges, mpChallenges =>
                {
                    Debug.Log("fetched Outbox Times sno" + end + "  " + JsonUtility.ToJson(mpChallenges));
                    for (int j = 0; j < mpChallenges.Count; j++)
                    {
                        challengeArr[j + start] = mpChallenges[j];
                        isDone[j + start] = true;
                        Debug.Log("fetched Outbox " + (j + start));
                    }
                }, err =>
                {
                    Debug.Log("fetched Outbox error");
                });
                yield return new WaitForSeconds(0.1f);
                if (ei == challengeCount)
                    break;

            }
        }

        Debug.Log("breaked");

        int timeOut = 11;

        while (timeOut > 0)
        {
            int i;
            for (i = 0; i < isDone.Length; i++)
            {
                if (!isDone[i])
                {
                    Debug.Log("!done " + i + "count" + isDone.Length);
                    break;
                }
            }
            if (i >= isDone.Length)
            {
                Debug.Log("break Outbox");
                break;
            }
            timeOut--;
            yield return new WaitForSeconds(1);
            Debug.Log("in while");
        }

        if (timeOut > 0)
        {
            outboxChallenges = new List<MpChallenge>(challengeCount);
            foreach (var c in challengeArr)
            {
                outboxChallenges.Add(c);
            }
            // success runs only from BotSimulator's callback, so pullInProgress stays true until
            // that refresh completes.
            BotSimulator.refreshOutbox(outboxChallenges, () => {
                success();
            });
        }
        else
        {
            failed();
        }
    }
}
