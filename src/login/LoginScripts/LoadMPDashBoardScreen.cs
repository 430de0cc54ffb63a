/*
 * Drives the multiplayer dashboard. show binds profile updates to the logo and team name,
 * refreshes tournament status and the wallet, and adds a disconnect listener that hide removes
 * again. Each button opens a sub-screen through its creator's static instance and records it in
 * currentScreen. Update uses that field to route the Escape key to the right close action, and it
 * refreshes the wallet text every frame. Start may fetch the daily bonus and may open the
 * leaderboard when coming back from a match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadMPDashBoardScreen : MonoBehaviour {
    public static LoadMPDashBoardScreen instance;
    /// <summary>
    /// Records which sub-screen Escape should close; NONE means Escape leaves the dashboard. Some
    /// sub-screens reset it to NONE when they close.
    /// </summary>
    public screenNames currentScreen;
    public GameObject tournamentStatusPrefab;
    [HeaderAttribute("Image")]
    public Image mpUserLogo;

    [HeaderAttribute("Buttons")]
    public Button coinBtn;
    public Button userStatsBtn;
    public Button editTeamBtn;
    public Button strategyBtn;
    public Button joinRoomBtn;
    public Button backBtn;

    [HeaderAttribute("Texts")]
    public Text walletText;
    public Text mpUserTeamText;

    [HeaderAttribute("FTUE Elements")]
    public GameObject ftueBG;
    public Transform ftueParent;
    public Transform myParentTransform;
    public GameObject editTeamGO;
    public GameObject joinRoomGO;

    public LocalUserProfile lup;

    void Awake() {
        instance = this;
    }

    void Start() {
        // The daily bonus check is skipped while the multiplayer tutorial is running.
        if(!MpMainMenuFTUE.instance.IsFTUE)
            InstantiateMpDailyBonus.instance.fetchDailyBonus();
        if(ReturningFromGameScene.instance.mpIsReturningFromGameScene) {
            // The 1 is a tab number; in MPLeaderBoardScreen.show, 1 selects the fixtures tab.
            InstantiateMPLeaderBoardScreen.instance.InstantiatePrefab(ReturningFromGameScene.instance.mpTournamentConfig, 1);
        }
    }

    void Update() {
        // Escape is ignored during either tutorial. Each branch closes the top layer of the
        // current screen only if it is active, and it resets currentScreen to NONE when the screen
        // itself closes.
        if(Input.GetKeyDown(KeyCode.Escape) && !Prefences.p.IsFTUE && !MpMainMenuFTUE.instance.IsFTUE) {
            // With no sub-screen open, Escape leaves the dashboard for the main menu.
            if(currentScreen == screenNames.NONE) {
                backToMainMenuBtnClick();
            } else if(currentScreen == screenNames.STORE) {
                if(MPStoreScreen.instance.gameObject.activeSelf) {
                    MPStoreScreen.instance.hide();
                    currentScreen = screenNames.NONE;
                }
            } else if(currentScreen == screenNames.STATS) {
                MPUserStatsUI.instance.hide();
                currentScreen = screenNames.NONE;
            } else if(currentScreen == screenNames.E_TEAM) {
            } else if(currentScreen == screenNames.STRATEGY) {
                // A player stats dialog open over the strategy screen is closed first.
                // currentScreen stays STRATEGY, so the next Escape closes the strategy screen.
                if(InstantiatePlayerStatsDialog.instance.playerStatsDialog_Instance != null &&
                    InstantiatePlayerStatsDialog.instance.playerStatsDialog_Instance.gameObject.activeSelf) {
                    InstantiatePlayerStatsDialog.instance.playerStatsDialog_Instance.hide();
                } else if(TeamStrategyScreen.instance.gameObject.activeSelf) {
                    TeamStrategyScreen.instance.backBtn();
                    currentScreen = screenNames.NONE;
                }
            } else if(currentScreen == screenNames.LEADERBOARD) {
                // The win panel is dismissed before the leaderboard itself. closePanel returns to
                // the dashboard through show, which sets currentScreen back to NONE.
                if(MPLeaderBoardScreen.instance.winPanel.activeSelf) {
                    MPLeaderBoardScreen.instance.hideWinPanel();
                } else if(MPLeaderBoardScreen.instance.gameObject.activeSelf) {
                    MPLeaderBoardScreen.instance.closePanel();
                }
            } else if(currentScreen == screenNames.J_ROOM) {
                if(MPJoinRoomScreen.instance.gameObject.activeSelf) {
                    MPJoinRoomScreen.instance.hide();
                    currentScreen = screenNames.NONE;
                }
            } else if(currentScreen == screenNames.D_BONUS) {
                if(DailyBonus.instance.gameObject.activeSelf) {
                    // Escape on the daily bonus popup collects the reward rather than discarding
                    // it.
                    DailyBonus.instance.CollectRewardsButton();
                    currentScreen = screenNames.NONE;
                }
            }
        }
        // Runs every frame, even while a sub-screen is open, so the label follows any balance
        // change.
        setWalletText();
    }

    public void setWalletText() {
        // Leaves the previous label untouched until the wallet and its value have been fetched.
        if(MPWallet.instance._fetchMPWallet != null && MPWallet.instance._fetchMPWallet.walletValue != null) {
            walletText.text = MPWallet.instance._fetchMPWallet.walletValue;
        }
    }

    /// <summary>
    /// Profile update handler; a null profile leaves the current logo and team name in place.
    /// </summary>
    void userProfileCallBack(LocalUserProfile lup) {
        if(lup != null) {
            Debug.Log("userProfileCallBack>>>  " + JsonUtility.ToJson(lup) + "LOGO NAME IS >>>> " + lup.team_logo);
            this.lup = lup;
            setLogoTeamName(this.lup);
        }
    }

    private void setLogoTeamName(LocalUserProfile lup) {
        Debug.Log("LOGO NAME IS >>>> " + lup.team_logo);
        mpUserLogo.sprite = LogoUtil.getLogo(lup.team_logo);
        mpUserTeamText.text = lup.team_name;
    }

    /// <summary>
    /// Hiding first removes the onUpdate handler, so the += below never subscribes it twice when
    /// show is called repeatedly.
    /// </summary>
    public void show() {
        if(this.gameObject.activeSelf)// in case show gets called without calling hide
            hide();
        this.gameObject.SetActive(true);

        NkSessionMgr.mgr.profile.onUpdate += userProfileCallBack;
        // Applies the profile already held in memory right away, so the logo and name are filled
        // before fetchUserProfile below is called.
        userProfileCallBack(NkSessionMgr.mgr.profile);

        // The tournament status item may not exist yet, so it is refreshed only when present.
        if(MPUserTournamentStatus.instance != null) {
            MPUserTournamentStatus.instance.refreshItem();
        }
        NkSessionMgr.mgr.fetchUserProfile();
        setWalletText();
        // Opening the dashboard starts with no sub-screen recorded.
        currentScreen = screenNames.NONE;
        if(MpMainMenuFTUE.instance.IsFTUE) {
            // During the tutorial, a modal alert prompts the player, and its button callback moves
            // the tutorial to the join-room step.
            ModalPanel.Instance().Alert(false, "Multiplayer Challenge", "Congratulations! \n You have truly chosen a DREAM TEAM! \n Let’s JOIN ROOM and challenge others!", () => { MpMainMenuFTUE.instance.showJoinBtnRoom(); }, "GOT IT");
        }
        NkSessionMgr.mgr.AddDisconnectListner();
    }

    /// <summary>
    /// Undoes what show sets up by removing the profile handler and the disconnect listener, so
    /// show and hide should stay paired.
    /// </summary>
    public void hide() {
        NkSessionMgr.mgr.profile.onUpdate -= userProfileCallBack;
        gameObject.SetActive(false);
        NkSessionMgr.mgr.RemoveDisconnectListner();
    }

    public void storeBtnClick() {
        InstantiateMpStore.instance.InstantiatePrefab();
        currentScreen = screenNames.STORE;
    }

    public void userStatsBtnClick() {
        InstantiateMpStats.instance.InstantiatePrefab();
        currentScreen = screenNames.STATS;
    }

    public void editTeamBtnClick() {
        Debug.Log("LoadMPDashBoardScreen:editTeamBtnClick()");
        // The creator returns the cached selector, which is then opened in edit mode.
        InstantiateMpTeamSelector.instance.InstantiatePrefab().show_ForEdit();
        currentScreen = screenNames.E_TEAM;
    }

    public void strategyBtnClick() {
        // Instantiation comes first so that TeamStrategyScreen.instance refers to an existing
        // screen before show and setData are called.
        InstantiateTeamStrategyScreen.instance.InstantiatePrefab();
        TeamStrategyScreen.instance.show("LOGO 1", false);
        TeamStrategyScreen.instance.setData();
        currentScreen = screenNames.STRATEGY;
    }

    public void mpJoinRoomBtnClick() {
        InstantiateMpJoinRoom.instance.InstantiatePrefab();
        currentScreen = screenNames.J_ROOM;
        // Tells the tutorial that the join room button was pressed.
        MpMainMenuFTUE.instance.joinRoomBtnClicked();
    }

    public void backToMainMenuBtnClick() {
        // Switches to the main menu before hiding. Hiding also drops the profile handler and the
        // disconnect listener.
        LoadGameMenu.instance.showScreen(LoadGameMenu.instance.mainmenuAnim);
        hide();
    }
}
