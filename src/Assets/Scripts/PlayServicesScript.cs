/*
 * Sets up Google Play Games as Unity's social platform and wraps sign-in, sign-out, leaderboard,
 * achievement and score calls. Start builds a default client configuration, activates the platform
 * and tries to sign in. Public calls then check network reachability and authentication: when
 * signed in they show the native UI or report data, and otherwise they start sign-in. Offline
 * attempts post a message through NotificationMessage.nm, and sign-in results are pushed to
 * PlayServicesPanel and UserHudScreen when those exist.
 */
using UnityEngine;

using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;


public class PlayServicesScript : MonoBehaviour
{
    public static PlayServicesScript instance;
    public bool OAuthAvailable;
    public string oAuth;
	/// <summary>
	/// Public, so the value serialized in the inspector replaces this initializer; the field serves
	/// both as the UI's default leaderboard and as the target of reportScoreToLeaderoard.
	/// </summary>
	public string leaderboardID = "YOUR_LEADERBOARD_ID";
    void Awake()
    {
        // Set in Awake so other scripts' Start methods can already call through instance.
        instance = this;
    }

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate has to come before the cast below, because it is what makes Social.Active a
        // PlayGamesPlatform.
        PlayGamesPlatform.Activate();
       ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(leaderboardID);
        SignIn();
    }

    public void signIn()
    {
        Debug.Log("PlayServicesScript:signIn()");
        // internetReachability only reports whether a network interface is available, not whether
        // the servers can be reached.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            SignIn();
        }
        else
        {
            NotificationMessage.nm.ComeAndShow(string.Format("INTERNET IS NOT AVAILABLE"));
        }
    }

    public void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();

        if (PlayServicesPanel.instance != null)
        {

            PlayServicesPanel.instance.refreshUI();
        }

    }

    public void leaderboard()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {


            // When signed out, this starts sign-in instead of showing the leaderboard, so the user
            // has to press again afterwards.
            if (Social.Active.localUser.authenticated)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                SignIn();
            }
        }
        else
        {
            NotificationMessage.nm.ComeAndShow(string.Format("INTERNET IS NOT AVAILABLE"));
        }
    }

    public void achievement()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            if (Social.Active.localUser.authenticated)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                SignIn();
            }
        }
        else
        {
            NotificationMessage.nm.ComeAndShow(string.Format("INTERNET IS NOT AVAILABLE"));
        }
    }


    public void reportScoreToLeaderoard(int score)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.Active.localUser.authenticated)
            {
                // The result callback is empty, so a failed post goes unreported.
                Social.ReportScore(score, leaderboardID, (bool success) =>
                {
                });
            }

            else
            {
                SignIn();
            }
        }
        else
        {
            NotificationMessage.nm.ComeAndShow(string.Format("PLEASE CONNECT TO THE INTERNET TO POST YOUR SCORE."));
        }
    }

    public void unlockAchievement(string achievementID)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.Active.localUser.authenticated)
            {
                // Progress 100 marks the achievement as complete; offline or signed-out calls do
                // nothing and do not start sign-in.
                Social.ReportProgress(achievementID, 100f, (bool success) =>
                {
                });
            }
        }
    }

    void SignIn()
    {
        // Authentication answers through this callback, and both outcomes refresh the panel so its
        // buttons match the new state.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login Sucess");
                if (PlayServicesPanel.instance != null)
                {
                    PlayServicesPanel.instance.refreshUI();
                    // signInEvent runs only when the panel exists, so a successful sign-in with no
                    // panel sends no event.
                    signInEvent();
                }

                if (UserHudScreen.instance != null)
                {
                    UserHudScreen.instance.refresh();
                }
            }
            else
            {
                if (PlayServicesPanel.instance != null)
                {
                    PlayServicesPanel.instance.refreshUI();
                }
            }
        });
    }
    public void TryToGetAuth()
    {
        Debug.Log("TryToGetAuth()");
        if (Social.Active.localUser.authenticated)
        {
            // The ID token is read only when signed in; OAuthAvailable is set once a non-empty
            // token comes back and is never cleared here.
            oAuth = ((PlayGamesLocalUser)Social.localUser).GetIdToken();
            Debug.Log("token requested");
            if (!string.IsNullOrEmpty(oAuth))
            {
                OAuthAvailable = true;
                Debug.Log("GOT auth token");
            }
        }
        else
        {
            Debug.Log("Social.Active.localUser.authenticated is FALSE, so not asking for token");
        }
    }

    void signInEvent()
    {
        // The key defaults to 1 on a fresh install, so the event is sent after the first
        // successful sign-in, and the stored 0 blocks it on later sign-ins, across restarts too.
        if (PlayerPrefs.GetInt("SignInCompleted",1) == 1)
        {
            Adscalls.instance.TDFirst_google_play_services("SignInCompleted");
            PlayerPrefs.SetInt("SignInCompleted" , 0);    
        }
    }
}
