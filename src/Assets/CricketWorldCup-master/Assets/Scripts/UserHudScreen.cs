using UnityEngine;
using UnityEngine.UI;

// The main menu's player bar: team name and logo (the signed-in player's picture when there is one) and the multiplayer coins.
public class UserHudScreen : MonoBehaviour
{
    public static UserHudScreen instance;
    public Text teamNameText;
    public Image teamLogo;
    public RawImage userImage;
    public Text coinText;

    void Awake()
    {
        instance = this;
    }

    public void refresh()
    {
        if (NkSessionMgr.mgr != null && NkSessionMgr.mgr.profile != null)
        {
            teamNameText.text = NkSessionMgr.mgr.profile.team_name;
            teamLogo.sprite = LogoUtil.getLogo(NkSessionMgr.mgr.profile.team_logo);
        }
        if (Social.localUser.authenticated && Social.localUser.image != null)
        {
            userImage.texture = Social.localUser.image;
        }
        refreshCoin();
    }

    public void refreshCoin()
    {
        if (MPWallet.instance != null && MPWallet.instance._fetchMPWallet != null)
        {
            coinText.text = MPWallet.instance._fetchMPWallet.walletValue;
        }
    }
}
