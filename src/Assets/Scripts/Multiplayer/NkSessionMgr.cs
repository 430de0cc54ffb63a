#define masterr

using BestHTTP;
using BestHTTP.JSON;
using Google.Protobuf;
using SimpleJSON;
using Nakama;
using Nakama.TinyJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BestHTTP.JSON.LitJson;
using System.Text;


public class NkSessionMgr : MonoBehaviour
{

    public INClient _client=null;
    public string userId = null;
    public MlUser user;
    public LocalUserProfile profile;
    public INSession _session = null;
    public static NkSessionMgr mgr;
    public const string ServerHost = "multiplayer.example";
    public const int ServerPort = 443;
    private const bool ServerSsl = true;
    public const string ServerKey = "YOUR_SERVER_KEY";
    public const string HttpKey = "YOUR_HTTP_KEY";
    public string advertisingId;
    public string fcmTokenId;
    public bool isAdvertisingIdAvailable;
    private float t10 = 0f;


#if masterr
    public NkSessionMgr()
    {
        _session = null;
        userId = null;
        uint connectTimeout = 5000;
        uint timeout = 6000;
        NClient client = new NClient.Builder(ServerKey)
                .Host(ServerHost)
                .Port(ServerPort)
                .SSL(ServerSsl)
                .ConnectTimeout(connectTimeout)
                .Timeout(timeout)
                .Build();

        this._client = new NManagedClient(client);
        user = new MlUser();
        user._client = _client;

        Debug.Log("obtain _client OBJ");
    }
#endif
    void Awake()
    {
        mgr = this;

        Debug.Log("Awake()");
        DontDestroyOnLoad(this);
        RestorSessionAndConnectElseLoginOrRegister();

       
        _client.OnNotification = (INNotification n) =>
        {
            Debug.LogFormat("client Received code '{0}' and subject '{1}'.", n.Code, n.Subject);
            Debug.LogFormat("client 1Received id '{0}' and content '{1}'.", n.Id, n.Content);

            var result = SimpleJSON.JSON.Parse(n.Content);
            string ms = (string)result["message"];
            MpInAppNotification.instance.showMessages(ms);
        };
        Debug.Log(" Used Port -> " + _client.Port +
            "  host -> " + _client.Host +
            "  ssl -> " + _client.SSL);
    }


    #region SessionConnection
    public void RestorSessionAndConnectElseLoginOrRegister()
    {
        Debug.Log("RestorSessionAndConnectElseLoginOrRegister()");
        RestoreSessionAndConnect(() =>
        {
            Debug.Log("RestoreSessionAndConnect :: success");
        }, () =>
        {
            Debug.Log("RestoreSessionAndConnect :: failed");
            if (_session == null)
            {

                Debug.Log("RestorSessionAndConnectElseLoginOrRegister() :: _session == null ");
                LoginOrRegister();
            }
        });

        AddDisconnectListner();
    }

    /// <summary>
    /// Meant to be executed on start, This restores session if not expired and if succesfull then attemps to connect with session
    /// </summary>
    /// <param name="success">Executed after succesful connection</param>
    /// <param name="failed">Executer when Expired and other failure cases</param>
    public void RestoreSessionAndConnect(Action success = null, Action failed = null)
    {
        Debug.Log("RestoreSessionAndConnect()");

        _session = null;

        // Try to restore the session from auth token stored in local cache.
        string sessionString = PlayerPrefs.GetString("nk.session");
        if (string.IsNullOrEmpty(sessionString)) // No session stored.
        {
            if (failed != null)
                failed();
            return;
        }

        INSession s = NSession.Restore(sessionString);

        // Check if session has expired or is about to expire.
        if (s.HasExpired(DateTime.UtcNow))
        {
            Debug.Log("RestoreSessionAndConnect()> session.HasExpired");
            if (failed != null)
                failed();
            return;
        }
        SessionHandler(s, success, failed);
    }

    #endregion exceptions SessionConnection

    #region Utilities

    private void LoginOrRegister()
    {
        LoginD(false);
    }

    public void getDeviceId(Action success)
    {
        Debug.Log("NkSessionMgr::getDeviceId()");
        string id = PlayerPrefs.GetString("nk.id");
        if (string.IsNullOrEmpty(id))
        {
            Application.RequestAdvertisingIdentifierAsync(
     (string advertisingId, bool trackingEnabled, string errorMsg) =>
     {
         if (string.IsNullOrEmpty(advertisingId) || advertisingId.Trim('0', '-').Length == 0 || !string.IsNullOrEmpty(errorMsg))
             advertisingId = SystemInfo.deviceUniqueIdentifier;
         PlayerPrefs.SetString("nk.id", advertisingId);
         this.advertisingId = advertisingId;
         id = advertisingId;
         isAdvertisingIdAvailable = true;
         Debug.LogError("NkSessionMgr::advertisingId: " + advertisingId +
             "  errormessage: " + errorMsg + " trackingEnabled: " + trackingEnabled);

         success();
     }
 );

        }
        else
        {
            advertisingId = id;
            Debug.Log("NkSessionMgr::getDeviceId() : playerPrefs :" + id);
            isAdvertisingIdAvailable = true;
            Debug.Log("NkSessionMgr::using advertising id from prefrences : " + advertisingId);

           

            success();
        }
    }

    private void LoginD(bool onlyLogin = false)
    {
        Debug.Log("NkSessionMgr::LoginD()");
        getDeviceId(() =>
      {
          if (isAdvertisingIdAvailable)
          {
              var authenticateMessage = NAuthenticateMessage.Device(advertisingId);
              _client.Login(authenticateMessage, session =>
              {
                  Debug.Log("NkSessionMgr::Player  Logged in successfully DEVICE_ID" + advertisingId);
                  if (!onlyLogin)
                      LinkGoogleID();
                  SessionHandler(session);
              }, err =>
              {
                  Debug.Log("NkSessionMgr::Error");
                  if (err.Code == ErrorCode.UserNotFound)
                  {
                      Debug.Log("NkSessionMgr::NotRegistered");
                      if (!onlyLogin)
                          RegisterDevice(advertisingId);
                  }
                  else
                  {
                      Debug.Log("NkSessionMgr::SomeOtherError1");
                      ErrorHandler(err);
                  }
              });
          }


      });
    }
    private void LoginG()
    {
        Debug.Log("LoginG() oauth:: " + oAuthToken());

        Debug.Log("LoginG()");

        var authenticateMessage = NAuthenticateMessage.Google(oAuthToken());
        _client.Login(authenticateMessage, session =>
          {
              Debug.Log("NkSessionMgr::Player  Logged in successfully DEVICE_ID");
              LinkDeviceID();
              SessionHandler(session);
          }, err =>
          {
              Debug.Log("Error");
              if (err.Code == ErrorCode.UserNotFound)
              {
                  Debug.Log("NkSessionMgr::NotRegistered");
                  LoginD();
              }
              else
              {
                  Debug.LogFormat("NkSessionMgr::ERROR logging Using OAuth::SomeOtherError1 Error: code '{0}' with '{1}'.", err.Code, err.Message);
                  ErrorHandler(err);
              }

          });
    }


    private void RegisterDevice(string deviceId)
    {
        _client.Register(NAuthenticateMessage.Device(deviceId),
            session =>
            {
                Debug.Log("NkSessionMgr::Player's Registration successful, DEVICE_ID" + deviceId);
                LinkGoogleID();
                SessionHandler(session);
            }, error =>
            {
                // Player already registered, attempt login instead.
                if (error.Code == ErrorCode.UserRegisterInuse)
                {
                    Debug.Log("NkSessionMgr::Will never be reached because, we are attempting register after login failed. id: " + deviceId);
                    LoginD();
                }

                else
                    ErrorHandler(error);
            });
    }
    #endregion exceptions

    #region Linking
    private void LinkDeviceID()
    {
        getDeviceId(() =>
        {
            if (isAdvertisingIdAvailable)
            {
                _client.Send(
                        NSelfLinkMessage.Device(advertisingId),
                        done =>
                        {

                            Debug.Log("NkSessionMgr::Successfully linked DEVICE_ID to current user.");
                        },
                        err =>
                        {
                            Debug.LogErrorFormat("NkSessionMgr::LinkDeviceID err::Error: code '{0}' with '{1}'.", err.Code, err.Message);
                        }
                );
            }
        });

    }
    private void LinkGoogleID()
    {
        if (isOAuthAvailable())
            _client.Send(
                    NSelfLinkMessage.Google(oAuthToken()),
                    done =>
                    {
                        Debug.Log("NkSessionMgr::Successfully linked GOOGLE to current user.");
                    },
                    err =>
                    {
                        Debug.LogErrorFormat("NkSessionMgr::Error: code '{0}' with '{1}'.", err.Code, err.Message);
                    }
            );
        return;
    }
    #endregion exceptions Linking

    #region SessionHandler

    private void SessionHandler(INSession session, Action success = null,Action failed = null)
    {
        Debug.Log("NkSessionMgr::SessionHandler");

        // Cache the session.
        PlayerPrefs.SetString("nk.session", session.Token);

        _client.Connect(session, (done) =>
        {
            if (done)
            {
                _session = session;
                Debug.Log("NkSessionMgr::Session connected.");
                _reconnectCount = 0;
                PlayerPrefs.SetString("nk.session", session.Token);
                userId = _session.Id;
                Debug.LogError("NkSessionMgr::Session connected.");
                fetchUserProfile();
                MPWallet.instance.fetchMPWallet();
                checkAndRefundDraftChallengeMoneyForSender();
                if (success != null) success();
                Debug.Log(" user ID:::  "+ userId);
            }
            else
            {
                if (failed != null) failed();
                Debug.Log("<color=blue><b>SessionHandler() UnAble To Connect _client.Connect()</b></color>");
            }
        });
    }
    #endregion SessionHandler

    #region RefundForDraftMultiplayerChallenge
    public void checkAndRefundDraftChallengeMoneyForSender()
    {
        string currentDraftChallengeID = PlayerPrefs.GetString("MultiplayerChallenge_Draft.challengeId", "nil");
        if (currentDraftChallengeID != "nil" && mgr != null && mgr._session != null)
        {

            GameRPCs.instance.RPC_QuitChallenge(mgr._client, currentDraftChallengeID, (draft) =>
            {
                PlayerPrefs.DeleteKey("MultiplayerChallenge_Draft.challengeId");
                MPWallet.instance.fetchMPWallet();
            },
             (errr) =>
             {
                 PlayerPrefs.DeleteKey("MultiplayerChallenge_Draft.challengeId");
                 MPWallet.instance.fetchMPWallet();
                 Debug.Log("checkAndRefundDraftChallengeMoneyForSender() :: RPC_QuitChallenge :: error " + errr.Code.ToString() + "  " + errr.Message);
             });
        }
    }
    #endregion RefundForDraftMultiplayerChallenge
    // This update is called once per frame.
    void Update()
    {
            ((NManagedClient)_client).ExecuteActions();
            t10 += Time.deltaTime;
            if (t10>2)
            {
                if (_session != null)
                {
                    var t = _session.HasExpired(System.DateTime.Now);
                }
                t10 = 0;
            }
    }
    void OnApplicationQuit()
    {
        if (_session != null)
            _client.Disconnect();
    }

    void ReconnectPopupAndWait ()
    {
        Debug.Log("ReconnectPopupAndWait()");
        if (Application.loadedLevelName == "GameSceneG" && (!Match.mmd.isMultiplayerMatch && !LiveSeriesData.instance.isUserPlayingLiveEventMode ))
        {
            return;
        }
        if (Application.loadedLevelName == "GameSceneG")
        {
            if (Match.mmd.isMultiplayerMatch || LiveSeriesData.instance.isUserPlayingLiveEventMode)
            {
                if (_reconnectCount < MaxReconnectAttempts)
                {
                    Debug.Log("ReconnectPopupAndWait === " + _reconnectCount);
                    _reconnectCount++;
                    StartCoroutine(Reconnect());
                }
                else
                {
                    Debug.Log("Max reconnects reached OR reconnecting is not allowed ");
                    
                    ModalPanel.Instance().Toast("Connection lost", "Sorry, we are unable to communicate with server. Exiting game session", () =>
                    {
                        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                        ModalPanel.Instance().ClosePanel();
                        profile.removeUpdateListners();
                        Application.LoadLevel("MainMenu");
                    }, "ok");
                }
                return;
            }
        }
        ModalPanel.Instance().Toast("Connection lost", "Sorry, we are unable to communicate with server. Exiting game session", () =>
        {
            ModalPanel.Instance().ClosePanel();
            profile.removeUpdateListners();
            Application.LoadLevel("MainMenu");
        }, "ok");
    }
    public IEnumerator closeAfterSomeTime()
    {
        yield return new WaitForSeconds(3);
    }
    public IEnumerator tryReconnectionInGameSceneAfterSomeTime()
    {
        yield return new WaitForSeconds(10);
        if (Application.loadedLevelName == "GameSceneG")
        {
            _client.Connect(_session, (done) =>
            {
                if (done)
                {
                    Debug.Log("NkSessionMgr::tryReconnectionInGameSceneAfterSomeTime()");
                    _reconnectCount = 0;
                    PlayerPrefs.SetString("nk.session", _session.Token);
                    userId = _session.Id;
                    fetchUserProfile();
                    Debug.Log("connect: " + done);
                }
                else
                {
                    Debug.Log("NkSessionMgr::tryReconnectionInGameSceneAfterSomeTime() done=" + done);
                }
            });
        }
    }


    public void AddDisconnectListner()
    {
        Debug.Log("AddDisconnectListner");
#if masterr
        _client.OnDisconnect = (new Action<INDisconnectEvent>(disconnectListner));
#endif

        _client.OnError = ((INError error) =>
        {
            ErrorHandler(error);
        });
    }

    public void RemoveDisconnectListner()
    {
        _client.OnDisconnect = (null);
        _client.OnDisconnect = ((INDisconnectEvent evt) =>
        {
            Debug.Log("OnDisconnect SinglePlayer");
            _session = null;
        });
    }
    Action<INDisconnectEvent> cachedDisconnectListner;

    void disconnectListner(INDisconnectEvent evt)
    {

        if (evt == null)
        {
            Debug.Log("evy is null");
        }else if (evt.Code.ToString() == "1002" && evt.Reason.ToString() == "An exception has occurred while connecting.")
        {
            PlayerPrefs.DeleteKey("nk.session");
        }
        if (evt != null)
            Debug.Log("disconnectListner :: " + evt.Code.ToString() +""+ evt.Reason.ToString());
        Debug.Log("disconnectListner() >> NkSessionMgr::Disconnected from server.");

        Debug.Log("OnDisconnect Multiplayer");
        ReconnectPopupAndWait();
        _session = null;
    }

    void OnApplicationPause(bool isPaused)
    {
        Debug.Log("OnApplicationPause()" + isPaused);
        if (isPaused && _session != null)
        {
            cachedDisconnectListner = _client.OnDisconnect;
            Debug.Log("OnPause disconnect " + cachedDisconnectListner.GetInvocationList().Length);
            _client.OnDisconnect = ((INDisconnectEvent evt) =>
            {
                Debug.Log("OnDisconnect Empty");
            });
            _client.Disconnect();
        }
        if (!isPaused)
        {
            if (_session != null)
            {
                Debug.Log("OnResume try connect " + cachedDisconnectListner.GetInvocationList().Length);
                _client.OnDisconnect = cachedDisconnectListner;
                _client.Connect(_session, (bool isDone) =>
                {
                    if (isDone) { Debug.Log("successfully reconnected after application resume"); }
                    else { Debug.Log("failed to resume session !! after application resume"); }
                });
            }
            Debug.Log("pause false ");
        }
    }

    public uint _reconnectCount = 0;
    private const int MaxReconnectAttempts = 5;
    private const int reconnectTime = 2;
    private bool _doReconnect = true;

    public IEnumerator Reconnect()
    {
        Debug.Log("Reconnect()");
        yield return new WaitForSeconds(5);
        Debug.Log("Reconnect Count ==== " + _reconnectCount);
        if (Application.loadedLevelName == "GameSceneG")
        {
            if (MatchSummary.ms != null && !MatchSummary.ms.screenPanel.activeSelf && !InningSummary.instance.screenPanel.activeSelf)
            {
                Debug.Log("RestorSessionAndConnectElseLoginOrRegister()");
                _session = null;
                while (_session == null)
                {

                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        NotificationMessage.nm.ComeAndShow("Please check your internet connection");
                    }
                    else
                    {
                        RestoreSessionAndConnect(() =>
                        {
                            _reconnectCount = 0;
                        }, () =>
                        {
                            Debug.Log("Reconnect() :: _session == null ");
                        });
                    }
                    yield return new WaitForSeconds(20);
                    if (Application.loadedLevelName == "GameSceneG" && MatchSummary.ms != null &&
                        (!MatchSummary.ms.screenPanel.activeSelf && !InningSummary.instance.screenPanel.activeSelf))
                    {
                    }
                    else
                    {
                        break;
                    }
                    _reconnectCount++;
                    if (_session == null && _reconnectCount > MaxReconnectAttempts) break;
                    if (_session != null) break;
                }
                if (_session == null)
                {
                    Debug.Log("Max reconnects reached OR reconnecting is not allowed ");
                    ModalPanel.Instance().Toast("Connection lost", "Sorry, we are unable to communicate with server. Exiting game session", () =>
                    {
                        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                        ModalPanel.Instance().ClosePanel();
                        profile.removeUpdateListners();
                        Application.LoadLevel("MainMenu");
                    }, "ok");
                }
            }

        }
    }
    static void ErrorHandler(INError err)
    {
        if (err.Code == ErrorCode.Unknown && err.Message.Contains("ConnectFailure"))
        {
            ModalPanel.Instance().Alert("Connection Error", () => { }, "OKAY");
        }
        if (err.Code == ErrorCode.Unknown && err.Message.Contains("NameResolutionFailure"))
        {

            ModalPanel.Instance().Alert("Connection Error", "Please check your internet connection", () =>
            {
            }, "OKAY");
        }
        Debug.LogErrorFormat("NkSessionMgr::Error: code '{0}' with '{1}'.", err.Code, err.Message);
    }

    #region Match Making
    /// <summary>
    /// stepup a client listner to listen to matchmaking response from server
    /// </summary>
    /// <param name="tournamentConfig"></param>
    /// <param name="callback">callback on matched with match join request ready</param>
    /// <param name="error">error while setting up the client listner, unable to connect to server</param>
    public void SetupMatchmakeListener(Config tournamentConfig, Action<MpTournament> callback, Action<INError> error)
    {
        Debug.Log("NkSessionMgr::SetupMatchmakeListener()");
        _client.OnMatchmakeMatched = ((INMatchmakeMatched matched) =>
        {
            Debug.Log("NkSessionMgr::OnMatchmakeMatched");
            Debug.Log("NkSessionMgr::Matchmaker found an opponent.");
            _matchmakeTicket = null;

            List<string> usersList = new List<string>();

            if (matched == null)
            {
                _matchmakeTicket = null;
                const int mePlayerAdjust = 1;
                int botsReq = tournamentConfig.no_of_user - mePlayerAdjust;
                BotManager.getBots(botsReq, MlAppConfig.config.cachedBots, (bots) =>
                {
                    Debug.Log("success bots");
                    if (bots == null || bots.Length < botsReq)
                    {
                        error(new NError("insuffecientBots"));
                        return;
                    }
                    usersList.Add(userId);

                    for (int i = 0; i < bots.Length; i++)
                    {
                        UnityEngine.Debug.LogFormat("NkSessionMgr::Presence initial state: User BOT '{0}' is in the match.", bots[i].user_id);
                        usersList.Add(bots[i].user_id);
                    }

                    TournamentJoinRequest joinRequest = new TournamentJoinRequest(
                        usersList,
                        tournamentConfig.name,
                        DateTime.Now.Ticks + " - " + UnityEngine.Random.Range(1000000000, 9999999999)
                        );
                    GameRPCs.instance.RPC_JoinTournament(_client, joinRequest, callback, error);
                    UnityEngine.Debug.Log("NkSessionMgr:: JOIN REQUEST" + JsonUtility.ToJson(joinRequest));


                });



                return;
            }

            int playerCount = matched.Presence.Count();

            int botsRequired = tournamentConfig.no_of_user - playerCount;

            BotManager.getBots(botsRequired, MlAppConfig.config.cachedBots, (bots) =>
          {
              if (bots == null || bots.Length < botsRequired)
              {
                  error(new NError("insuffecientBots"));
                  return;
              }

              foreach (var presence in matched.Presence)
              {

                  UnityEngine.Debug.LogFormat("NkSessionMgr::Presence initial state: User '{0}' is in the match.", presence.UserId);
                  usersList.Add(presence.UserId);
              }
              for (int i = 0; i < bots.Length; i++)
              {
                  UnityEngine.Debug.LogFormat("NkSessionMgr::Presence initial state: User BOT '{0}' is in the match.", bots[i].user_id);
                  usersList.Add(bots[i].user_id);
              }



              GameRPCs.instance.RPC_JoinTournament(_client, new TournamentJoinRequest(
                  usersList,
                  tournamentConfig.name,
                  getMatchIdFromMatchToken(matched.Token.Token)
                  ), callback, error);
          });
            return;
        });
    }
    public void DoMatchMakingRequest(string tournament_name, int poolSize, Action<INError> error_unableToSetupMatchMakingRequest)
    {
        if (_matchmakeTicket == null)
        {
            // Start matchmaking.
            if (poolSize == 1)
            {
                _client.OnMatchmakeMatched(null);
                return;
            }
            var builder = new NMatchmakeAddMessage.Builder(poolSize);

            builder.AddProperty(tournament_name, new HashSet<string> { tournament_name });
            _client.Send(builder.Build(),
             ticket =>
             {
                 _matchmakeTicket = ticket;
                 Debug.Log("NkSessionMgr::Added to the pool by Matchmaker");
             },
             error =>
             {
                 Debug.Log("NkSessionMgr::error_unableToSetupMatchMakingRequest");
                 error_unableToSetupMatchMakingRequest(error);
                 Debug.LogErrorFormat("NkSessionMgr::Send error : code '{1}' with '{0}'.", error.Message, error.Code);
             });
        }
    }

    public void DoMatchMakingRequestChallenge(int poolSize, Action<INError> error_unableToSetupMatchMakingRequest)
    {
        if (_matchmakeTicket == null)
        {
            // Start matchmaking.
            if (poolSize == 1)
            {
                Debug.Log("local involk pool size 1");
                _client.OnMatchmakeMatched(null);
                return;
            }
            var builder = new NMatchmakeAddMessage.Builder(poolSize);

            builder.AddProperty("challenge", new HashSet<string> { "challenge" });

            DLog("DoMatchMakingRequestChallenge() :: request");
            _client.Send(builder.Build(),
             ticket =>
             {
                 DLog("DoMatchMakingRequestChallenge() :: success");
                 _matchmakeTicket = ticket;
                 Debug.Log("NkSessionMgr::Added to the pool by Matchmaker");
             },
             error =>
             {
                 DLog("DoMatchMakingRequestChallenge() :: error");
                 Debug.Log("NkSessionMgr::error_unableToSetupMatchMakingRequest");
                 error_unableToSetupMatchMakingRequest(error);
                 Debug.LogErrorFormat("NkSessionMgr::Send error : code '{1}' with '{0}'.", error.Message, error.Code);
             });
        }
        else
        {
            Debug.Log("ticket not null");
        }
    }

    public void DoMatchMakingRequestChallengeLeaderBoard(int poolSize, Action<INError> error_unableToSetupMatchMakingRequest)
    {
        if (_matchmakeTicket == null)
        {
            // Start matchmaking.
            if (poolSize == 1)
            {
                _client.OnMatchmakeMatched(null);
                return;
            }
            var builder = new NMatchmakeAddMessage.Builder(poolSize);

            builder.AddProperty("challenge", new HashSet<string> { "challenge" });

            DLog("DoMatchMakingRequestChallengeLeaderBoard() :: request");
            _client.Send(builder.Build(),
             ticket =>
             {
                 DLog("DoMatchMakingRequestChallengeLeaderBoard() :: success");
                 _matchmakeTicket = ticket;
                 Debug.Log("NkSessionMgr::Added to the pool by Matchmaker");
             },
             error =>
             {
                 DLog("DoMatchMakingRequestChallengeLeaderBoard() :: error");
                 Debug.Log("NkSessionMgr::error_unableToSetupMatchMakingRequest");
                 error_unableToSetupMatchMakingRequest(error);
                 Debug.LogErrorFormat("NkSessionMgr::Send error : code '{1}' with '{0}'.", error.Message, error.Code);
             });
        }
    }

    /// <summary>
    /// Cancel a matchmake ticket that is being processed
    /// </summary>
    /// <param name="success"></param>
    /// <param name="err"></param>
    public void CancelMatchMaking(Action<bool> success, Action<INError> err)
    {
        if (_matchmakeTicket == null)
        {
            success(true);
            return;
        }
        var builderRemove = NMatchmakeRemoveMessage.Default(_matchmakeTicket);
        _client.Send(
            builderRemove,
            done =>
            {
                _matchmakeTicket = null;
                Debug.Log("NkSessionMgr::Matchmaking stopped.");
                success(done);
            },
            error =>
            {
                Debug.LogErrorFormat("NkSessionMgr::Send error: code '{1}' with '{0}'.", error.Message, error.Code);
                if (error.Code == ErrorCode.BadInput)
                {
                    _matchmakeTicket = null;
                }
                err(error);
            }
        );
    }

    public void SetupMatchmakeListnerChallenge(int no_of_overs, int bet, Action<MpChallenge> callback, Action<INError> error)
    {

        _client.OnMatchmakeMatched = ((INMatchmakeMatched matched) =>
        {
            Debug.Log("NkSessionMgr::OnMatchmakeMatched");
            Debug.Log("NkSessionMgr::Matchmaker found an opponent.");
            _matchmakeTicket = null;

            List<string> usersList = new List<string>();

            if (matched == null)
            {
                _matchmakeTicket = null;
                Debug.Log("BOTS MODE");
                BotManager.getBots(1, MlAppConfig.config.cachedBots, (bots) =>
                {
                    if (bots == null || bots.Length < 1)
                    {
                        error(new NError("insuffecientBots"));
                        return;
                    }
                    usersList.Add(userId);
                    usersList.Add(bots[0].user_id);
                    UnityEngine.Debug.LogFormat("NkSessionMgr::Presence initial state: User BOT '{0}' is in the match.", bots[0].user_id);

                    CreateChallengeRequest createChallengeRequest = new CreateChallengeRequest(
                       usersList,
                       bet,
                      DateTime.Now.Ticks.ToString() + " - " + UnityEngine.Random.Range(10000, 99999).ToString() + UnityEngine.Random.Range(10000, 99999).ToString(),
                        no_of_overs,
                        "EASY"
                       );
                    GameRPCs.instance.RPC_CreateChallenge(_client, createChallengeRequest, callback, error);
                    UnityEngine.Debug.Log("NkSessionMgr:: JOIN REQUEST" + JsonUtility.ToJson(createChallengeRequest));


                   });

                return;
            }

            foreach (var presence in matched.Presence)
            {
                UnityEngine.Debug.LogFormat("NkSessionMgr::Presence initial state: User '{0}' is in the match.", presence.UserId);
                usersList.Add(presence.UserId);
            }


            CreateChallengeRequest createChallengeRequest1 = new CreateChallengeRequest(
          usersList,
          bet,
          getMatchIdFromMatchToken(matched.Token.Token),
           no_of_overs,
           "EASY"
          );
            GameRPCs.instance.RPC_CreateChallenge(_client, createChallengeRequest1, callback, error);

            return;
        });
    }

    public String getMatchIdFromMatchToken(string token)
    {
        string outToken = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
        double mod = Math.Ceiling(outToken.Length / 4d) * 4;
        outToken = outToken.PadRight(Convert.ToInt32(mod), '=');
        byte[] data = Convert.FromBase64String(outToken);
        string decodedToken = Encoding.UTF8.GetString(data);
        return decodedToken.Split('"')[5];
    }

    #region matchMaking


#if masterr

    public INMatchmakeTicket _matchmakeTicket;
#endif

    #endregion
    #endregion exceptions


    #region MlProfile
    public void fetchUserProfile()
    {
        Debug.Log("NkSessionMgr::fetchUserProfile()");
       
        DataStorage.fetchUserProfile(_client, (profile, user) =>
        {
              this.profile.setData(profile);
                 this.profile.Dirty();
                Debug.Log("NkSessionMgr::fetchUserProfile SUCCESS : " + JsonUtility.ToJson(this.profile));
                Debug.Log("ADVERTISING ID NEW" + advertisingId);
                DataStorage.addGoogleAdvertId(_client,advertisingId,fcmTokenId,user);
        }, error =>
        {
            Debug.Log("NkSessionMgr::fetchUserProfile ERROR :");
            ErrorHandler(error);
        });
    }
    #endregion MlProfile

    #region OAuthChecks
    public bool isOAuthAvailable()
    {
        return false;
    }
    public String oAuthToken()
    {
        if (PlayServicesScript.instance == null) { Debug.Log("authtoken gp : PlayServicesScript=null"); return null; }
        Debug.Log("authtoken gp : " + PlayServicesScript.instance.oAuth);
        return PlayServicesScript.instance.oAuth;
    }
    #endregion OAuthChecks


    public static void DLog(string l)
    {
        Debug.Log("<color=blue><b>" + l + "</b></color>");
    }
}
