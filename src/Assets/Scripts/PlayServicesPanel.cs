/*
 * Keeps the Play Games sign-in and sign-out buttons in step with the platform's authentication
 * state, and forwards button presses to PlayServicesScript.instance after playing the button
 * sound.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayServicesPanel : MonoBehaviour
{
    public GameObject signInGo;
    public GameObject signOutGo;

    public static PlayServicesPanel instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        refreshUI();
    }

    public void refreshUI()
    {
        Debug.Log("refreshUI");
        // Exactly one of the two buttons is active after each refresh.
        if (Social.Active.localUser.authenticated)
        {
            signInGo.SetActive(false);
            signOutGo.SetActive(true);

            if (UserHudScreen.instance != null)
            {
                UserHudScreen.instance.refresh();
            }
        }
        else
        {
            signInGo.SetActive(true);
            signOutGo.SetActive(false);
        }

    }

    public void signInBtn()
    {
        Debug.Log("signInBtn");
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);


        PlayServicesScript.instance.signIn();
        // Sign-in answers through a callback, so this refresh may still show the old state;
        // PlayServicesScript's callback calls refreshUI again when authentication finishes.
        refreshUI();
    }

    public void leaderboardBtn()
    {
        Debug.Log("leaderboardBtn");
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

        PlayServicesScript.instance.leaderboard();
    }
    public void achievementBtn()
    {
        Debug.Log("achievementBtn");
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

        PlayServicesScript.instance.achievement();
    }
    public void logOutBtn()
    {
        Debug.Log("logOutBtn");
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

        PlayServicesScript.instance.OnLogOut();
        refreshUI();
    }
}
