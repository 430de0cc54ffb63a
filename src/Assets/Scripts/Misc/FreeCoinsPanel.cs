/*
 * Drives a free-coins panel whose Facebook buttons follow the login state. When logged in, share
 * and invite are clickable and login is not; otherwise it is the reverse. Start holds this logic
 * and is rerun from Show, OnEnable, OnVisible and FBLoginBtn, so the buttons match FB.IsLoggedIn
 * whenever the panel appears. Each button action plays the click sound and shows an alert instead
 * of acting when the device has no network. The first successful login grants a coin reward, which
 * is tracked through PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Facebook.Unity;

public class FreeCoinsPanel : MonoBehaviour
{
    public GameObject fbShareBtn;
    public GameObject fbInviteBtn;
    public GameObject fbLoginBtn;

    /// <summary>
    /// A second set of buttons. Every state change sets these to the same interactable value as the
    /// first set, but their labels are not dimmed.
    /// </summary>
    public GameObject fbShareBtn2;
    public GameObject fbInviteBtn2;
    public GameObject fbLoginBtn2;

    /// <summary>
    /// Only these three labels change appearance: alpha 1 marks an available action and 0.5 an
    /// unavailable one.
    /// </summary>
    public Text fbShareBtnText;
    public Text fbInviteBtnText;
    public Text fbLoginBtnText;

    public GameObject WatchVideoAdBtn;

    /// <summary>
    /// Assigned in Awake to the most recently awakened panel so other scripts can reach it.
    /// </summary>
    public static FreeCoinsPanel instance;

    public GameObject panelCoinChild;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Applies the button state right away, in addition to the OnEnable call that activation
        // may trigger.
        Start();
    }

    void Start()
    {
        if(FB.IsLoggedIn)
        {
            fbShareBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 1f);
            fbInviteBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 1f);
            fbLoginBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 0.5f);

            fbShareBtn.GetComponent<Button>().interactable = true;
            fbInviteBtn.GetComponent<Button>().interactable = true;
            fbLoginBtn.GetComponent<Button>().interactable = false;

            fbShareBtn2.GetComponent<Button>().interactable = true;
            fbInviteBtn2.GetComponent<Button>().interactable = true;
            fbLoginBtn2.GetComponent<Button>().interactable = false;
        }
        else 
        {
           
            fbShareBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 0.5f);
            fbInviteBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 0.5f);
            fbLoginBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 1f);

            fbShareBtn.GetComponent<Button>().interactable = false;
            fbInviteBtn.GetComponent<Button>().interactable = false;
            fbLoginBtn.GetComponent<Button>().interactable = true;


            fbShareBtn2.GetComponent<Button>().interactable = false;
            fbInviteBtn2.GetComponent<Button>().interactable = false;
            fbLoginBtn2.GetComponent<Button>().interactable = true;
        }
    }

    void OnVisible()
    {
        Start();
    }

    void OnEnable()
    {
        Start();
    }

    public void backBtn()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        gameObject.SetActive(false);
    }

    public void FBLoginBtn()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        // With no network the alert is the only effect, and its callback only plays the click
        // sound again.
        if (Application.internetReachability == NetworkReachability.NotReachable) ModalPanel.Instance().Alert("You don't have internet connection.", () => SfxPlayer.sp.playSound(SfxClips.sp.btnPress), "OKAY");
        else
        {
            if (!FB.IsLoggedIn)
            {
                // Requests three read permissions. The result arrives later in LoginCallback,
                // which updates the buttons.
                FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, LoginCallback);
            }
            else
            {
                // The user is already logged in, so the buttons are only refreshed to the
                // logged-in state.
                fbShareBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 1f);
                fbInviteBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 1f);
                fbLoginBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 0.5f);

                fbShareBtn.GetComponent<Button>().interactable = true;
                fbInviteBtn.GetComponent<Button>().interactable = true;
                fbLoginBtn.GetComponent<Button>().interactable = false;

                fbShareBtn2.GetComponent<Button>().interactable = true;
                fbInviteBtn2.GetComponent<Button>().interactable = true;
                fbLoginBtn2.GetComponent<Button>().interactable = false;
            }
        }
    }

    public void FBShareBtn(string screenName)
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        if (Application.internetReachability == NetworkReachability.NotReachable) ModalPanel.Instance().Alert("You don't have internet connection.", () => SfxPlayer.sp.playSound(SfxClips.sp.btnPress), "OKAY");
        else
        {
            MyFBConsole.mFB.postOnWall("MIMEMEX Epic Cricket - Big League Game", "An epic game for the truly passionate fans of Cricket!");
        }

    }

    public void FBInviteBtn()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        if (Application.internetReachability == NetworkReachability.NotReachable) ModalPanel.Instance().Alert("You don't have internet connection.", () => SfxPlayer.sp.playSound(SfxClips.sp.btnPress), "OKAY");
        else
        {
            MyFBConsole.mFB.Invite(null);
        }
    }

    void LoginCallback(IResult result)
    {
        // A null result means there is no response to handle, so the panel is left unchanged.
        if (result == null)
        {
            return;
        }

        // A cancelled or failed login leaves FB.IsLoggedIn false, so no coins are given and the
        // login button stays active.
        if (FB.IsLoggedIn)
        {
            // This key holds a count of successful logins, not a flag. For example, the first
            // login reads 0, awards coins and stores 1; a later login reads 1, awards nothing and
            // stores 2.
            int loginCount = PlayerPrefs.GetInt("IsFirstFBLogin", 0);
            if (loginCount == 0)
            {
                CoinManagement.instance.addCoins(MyFBConsole.mFB.coinsToAwardOnFirstLogin);
                NotificationMessage.nm.ComeAndShow(string.Format("You Just Earned {0} Coins by Logging in through FaceBook", MyFBConsole.mFB.coinsToAwardOnFirstLogin));
            }
            loginCount++;
            PlayerPrefs.SetInt("IsFirstFBLogin", loginCount);

            fbShareBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 1f);
            fbInviteBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 1f);
            fbLoginBtnText.color = new Color(fbShareBtnText.color.r, fbShareBtnText.color.g, fbShareBtnText.color.b, 0.5f);

            fbShareBtn.GetComponent<Button>().interactable = true;
            fbInviteBtn.GetComponent<Button>().interactable = true;
            fbLoginBtn.GetComponent<Button>().interactable = false;

            fbShareBtn2.GetComponent<Button>().interactable = true;
            fbInviteBtn2.GetComponent<Button>().interactable = true;
            fbLoginBtn2.GetComponent<Button>().interactable = false;
        }
    }
}
