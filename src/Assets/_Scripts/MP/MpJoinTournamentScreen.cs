/*
 * Runs the waiting screen shown after a multiplayer tournament is chosen. show registers the
 * matchmaking callbacks and starts a coroutine that searches in up to three rounds with shrinking
 * party sizes: the config's no_of_user, then half of it, then 1. Between rounds it cancels the
 * previous request and waits 5 seconds. success stores the tournament, which ends each wait loop.
 * searchEnded then either reveals the opponents and opens the leaderboard screen, or leaves
 * through failedToSetUpMatchMakingRequestGoBack. A separate coroutine counts waiting_duration down
 * on screen, and the back button only sets tryToCancel, which the search loop and the cancel
 * callbacks read.
 */
using System.Collections;
using System.Linq;
using GreedyGame.Runtime;
using Nakama;
using UnityEngine;
using UnityEngine.UI;

public class MpJoinTournamentScreen : MonoBehaviour
{
    public Coroutine searchRoutine;
    /// <summary>
    /// Seconds to wait in the first, second and third search rounds. show sets them on every open.
    /// </summary>
    int sec = 0;
    int sec2 = 0;
    int sec3 = 0;
    public MpTournament tournament;
    int UITimer;
    Config localConfig;

    public Text heading;
    public GameObject timerGO;
    public Text timerText;
    public Text prizeText;
    public Text entryFeeText;

    public Sprite defaultLogo;

    public Table joinedOpponentsTable;

    public GameObject backButtonGO;

    Coroutine timerRoutine;

    /// <summary>
    /// Set only by backButtonPresed and reset by show.
    /// </summary>
    bool tryToCancel;

    /// <summary>
    /// tournament is cleared before the search starts, because every wait loop ends as soon as it
    /// is non-null.
    /// </summary>
    public void show (Config config)
    {
        tryToCancel = false;
        localConfig = config;
        gameObject.SetActive (true);
        Debug.Log ("show(" + config.name + ")");
        tournament = null;
        NkSessionMgr.mgr.SetupMatchmakeListener (config, success, error);
        // The first two rounds each get 40% of the waiting time, and the third gets 4 seconds. For
        // example, waiting_duration 60 gives 24, 24 and 4 seconds, plus two 5-second pauses
        // between rounds.
        sec = (int) (config.waiting_duration * 0.4f);
        sec2 = (int) (config.waiting_duration * 0.4f);
        sec3 = 4;
        UITimer = config.waiting_duration;
        searchRoutine = StartCoroutine (BeginSearch (config));
        setUIAtStart ();
    }

    public IEnumerator BeginSearch (Config config)
    {
        Debug.Log ( "BeginSearch()1" );
        // One frame passes before the first matchmaking request.
        yield return 0;
        Debug.Log ( "BeginSearch()2" );

        NkSessionMgr.mgr.DoMatchMakingRequest (config.name, config.no_of_user, (Nakama.INError errr) =>
        {
            Debug.Log ("DoMatchMakingRequest_error1");
            failedToSetUpMatchMakingRequestGoBack ();
        });
        Debug.Log ( "BeginSearch()3" );
        // Polls once per second until success sets tournament or the round's seconds run out.
        while (tournament == null && sec > 0)
        {
            sec--;
            if (tryToCancel)
            {
                sec = -1;
                break;
            }
            yield return new WaitForSeconds (1);
        }
        Debug.Log ( "BeginSearch()4" );
        if (tournament != null)
        {
        }
        else
        {
            Debug.Log ( "BeginSearch()5" );
            // After a user cancel, the cancel callback ends the search. Otherwise the coroutine
            // continues to the next round after the pause.
            NkSessionMgr.mgr.CancelMatchMaking ((bool b) =>
            {
                if (tryToCancel)
                {
                    searchEnded ();
                }
            }, (Nakama.INError errr) =>
            {

            });
            yield return new WaitForSeconds (5);
            Debug.Log ( "BeginSearch()6" );
            // A tournament can still arrive during the 5-second pause, and then no smaller request
            // is sent.
            if (!tryToCancel && tournament == null)
            {
                Debug.Log ( "BeginSearch()7" );
                // Integer halving: 4 users become 2, and 3 become 1.
                NkSessionMgr.mgr.DoMatchMakingRequest (config.name, config.no_of_user / 2, (Nakama.INError errr) =>
                {
                    Debug.Log ("DoMatchMakingRequest_error2");
                    failedToSetUpMatchMakingRequestGoBack ();
                });
                while (tournament == null && sec2 > 0)
                {
                    sec2--;
                    if (tryToCancel)
                    {
                        sec2 = -1;
                        break;
                    }
                    yield return new WaitForSeconds (1);
                }
                Debug.Log ( "BeginSearch()8" );
                if (tournament == null)
                {
                    Debug.Log ( "BeginSearch()9" );
                    NkSessionMgr.mgr.CancelMatchMaking ((bool b) =>
                    {
                        if (tryToCancel)
                        {
                            searchEnded ();
                        }
                    }, (Nakama.INError errr) =>
                    {

                    });
                    yield return new WaitForSeconds (5);
                    if (!tryToCancel && tournament == null)
                    {
                        Debug.Log ( "BeginSearch()10" );
                        NkSessionMgr.mgr.DoMatchMakingRequest (config.name, 1, (Nakama.INError errr) =>
                        {
                            failedToSetUpMatchMakingRequestGoBack ();
                        });
                        // This last round does not check tryToCancel.
                        while (tournament == null && sec3 > 0)
                        {
                            sec3--;
                            yield return new WaitForSeconds (1);
                        }
                    }
                }
            }
        }
        Debug.Log ("BeginSearch()end");
        // Every path that the coroutine finishes itself ends here.
        searchEnded();
    }

    /// <summary>
    /// Can be called from a cancel callback while the coroutine is still running. Stopping the
    /// coroutine keeps it from reaching its own call as well. Without a tournament the screen
    /// leaves, and with tryToCancel set no error alert is shown.
    /// </summary>
    public void searchEnded ()
    {
        if (searchRoutine != null)
        {
            StopCoroutine (searchRoutine);
        }

        if (tournament != null)
        {
            StartCoroutine (setUIData (tournament.strategy));
            // The flag defaults to 1, so the first-start event is logged once, until the flag is
            // cleared from PlayerPrefs.
            if (PlayerPrefs.GetInt("First_Multiplayer_Tournament_Start", 1) == 1)
            {
                Adscalls.instance.TDFirst_Multiplayer_Tournament_Start(tournament, false);
                PlayerPrefs.SetInt("First_Multiplayer_Tournament_Start", 0);
            }

            Debug.Log (">>>>>>>>>>>>" + JsonUtility.ToJson (AllPlayerData.allPlayerInfos.Keys));
            string Bowlercount = tournament.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Count(x => AllPlayerData.allPlayerInfos[x].role == "BOWLER").ToString();
            Adscalls.instance.TDMultiplayer_Tournament_Start(tournament, false);
        }
        else
        {
            failedToSetUpMatchMakingRequestGoBack ();
        }
    }

    /// <summary>
    /// Called by the matchmaking listener. Storing the tournament is what stops the search loops.
    /// </summary>
    public void success (MpTournament tournament)
    {
        Debug.Log ("success()" + JsonUtility.ToJson (tournament));
        this.tournament = tournament;
        if (MPWallet.instance != null)
        {
            MPWallet.instance.fetchMPWallet ();
        }
    }

    /// <summary>
    /// Only the "insuffecientBots" message shows an alert. All errors are just logged, and the
    /// search keeps running.
    /// </summary>
    public void error (INError error)
    {
        
        Debug.Log ("error() code" + error.Code + " msg:" + error.Message);
        if(error.Message == "insuffecientBots")
        {
            ModalPanel.Instance().Alert("Server Error", "please try again after some time", delegate
            {
                
            }, "OKAY");
        }
    }

    public void hide ()
    {
        Debug.Log ("hide()");
        if (searchRoutine != null) StopCoroutine (searchRoutine);
        searchRoutine = null;
        if (timerRoutine != null) StopCoroutine (timerRoutine);
        timerRoutine = null;
        gameObject.SetActive (false);
    }

    /// <summary>
    /// Stops the search, hides the screen and resets the dashboard's currentScreen to NONE if the
    /// dashboard is visible. When the user cancelled, no error alert is shown.
    /// </summary>
    public void failedToSetUpMatchMakingRequestGoBack()
    {
        Debug.Log ("failedToSetUpMatchMakingRequestGoBack");
        if (searchRoutine != null)
        {
            StopCoroutine (searchRoutine);
            searchRoutine = null;
        }
        hide ();
        if(LoadMPDashBoardScreen.instance.gameObject.activeSelf)
        {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
        if (!tryToCancel)
        {
            ModalPanel.Instance ().Alert ("Some error occured try after some time", delegate
            {

            }, "OKAY");
        }
    }

    /// <summary>
    /// Row 0 is the local player. Rows 1 to 3 are placeholders with the default logo and their
    /// second image hidden until setUIData fills them.
    /// </summary>
    void setUIAtStart()
    {
        timerRoutine = StartCoroutine (showTimer ());
        heading.text = localConfig.name.ToUpper ();
        prizeText.text = localConfig.total_pot.ToString ();
        entryFeeText.text = "ENTRY FEE: " + localConfig.entry_fee.ToString ();
        joinedOpponentsTable.setTexts (0, new string[]
        {
            "YOU",
            NkSessionMgr.mgr.profile.team_name,
        });
        joinedOpponentsTable.texts[0].texts[2].gameObject.SetActive (false);
        joinedOpponentsTable.setImages (0, new Sprite[]
        {
            LogoUtil.getLogo (NkSessionMgr.mgr.profile.team_logo)
        });
        for (int i = 1; i < 4; i++)
        {
            joinedOpponentsTable.setTexts (i, new string[]
            {

                    "OPPONENT " + i,
                    string.Empty,
            });
            joinedOpponentsTable.setImages (i, new Sprite[]
            {
                    defaultLogo
            });
            joinedOpponentsTable.images[i].images[1].gameObject.SetActive (false);
        }

    }

    /// <summary>
    /// The local player's strategy is skipped, and j counts filled rows from 1. For example, with
    /// the local player at index 2 of four strategies, rows 1 to 3 get indices 0, 1 and 3. Rows are
    /// revealed 0.4 s apart, then the screen hides and the leaderboard opens.
    /// </summary>
    IEnumerator setUIData(System.Collections.Generic.List<TStrategy> strategies)
    {
        yield return 0;
        for (int i = 0, j = 1; i < strategies.Count; i++)
        {
            if (strategies[i].user_id == NkSessionMgr.mgr.userId)
            {
                continue;
            }
            joinedOpponentsTable.setTexts (j, new string[]
            {

                    "OPPONENT " + j,
                    strategies[i].team_name,
            });
            joinedOpponentsTable.setImages (j, new Sprite[]
            {
                    LogoUtil.getLogo (strategies[i].team_logo)
            });
            joinedOpponentsTable.texts[j].texts[2].gameObject.SetActive (false);
            joinedOpponentsTable.images[j].images[1].gameObject.SetActive (true);
            yield return new WaitForSeconds (0.4f);
            j++;
        }
        hide ();
        InstantiateMPLeaderBoardScreen.instance.InstantiatePrefab (tournament, 1);
    }

    /// <summary>
    /// The counter drops before it is shown, so waiting_duration 60 first shows 59. It runs
    /// independently of the search and hides the timer at 0.
    /// </summary>
    IEnumerator showTimer()
    {
        timerGO.SetActive(true);
        timerText.gameObject.SetActive(true);
        while (UITimer > 0)
        {
            UITimer--;
            timerText.text = UITimer.ToString();
            yield return new WaitForSeconds(1);
        }
        timerGO.SetActive(false);
        timerText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only raises the flag. The search coroutine or a cancel callback does the actual exit.
    /// </summary>
    public void backButtonPresed()
    {
        tryToCancel = true;
    }
}
