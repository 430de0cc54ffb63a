/*
 * Acts as the hub of the multiplayer menu. It opens the team editor or the match settings screen
 * and records which one is open in currentScreen. Each frame, Update turns the Escape key into a
 * back action for the recorded screen. A player without a team logo is sent to team creation
 * before match settings can open.
 */
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine.UI;
using Doozy.Engine;

using UnityEngine.EventSystems;

public class MpModeScreen : MonoBehaviour
{
    public static MpModeScreen instance;
  /// <summary>
  /// Written by this class and by MpMatchSettingsScreen so the Escape handler knows which screen is
  /// on top.
  /// </summary>
  public screenName currentScreen;

    public bool isEditTeamCalledFromMenu;
    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Escape is ignored while the first-time tutorial is running.
        if (Input.GetKeyDown(KeyCode.Escape) && !MpMainMenuFTUE.instance.IsFTUE)
        {
            
            
            // With no sub-screen open, Escape leaves multiplayer mode entirely.
            if(currentScreen == screenName.NONE)
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                back();
            }
            else if (currentScreen == screenName.E_TEAM)
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                InstantiateMpTeamSelector.instance.InstantiatePrefab().backButton();
                currentScreen = screenName.NONE;
            }
            else if (currentScreen == screenName.STRATEGY)
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                TeamStrategyScreen.instance.backBtn();
            }
            else if (currentScreen == screenName.M_SETTING)
            {
                // In match settings, an open modal panel is closed first. A second Escape then
                // hides the settings screen.
                if (ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                    ModalPanel.Instance().ClosePanel();
                }
                else
                {
                    // This path plays no button sound, unlike the others, and resets the tracker
                    // so the next Escape leaves the mode.
                    InstantiateMpMatchSettings.instance.InstantiatePrefab().hide();
                    currentScreen = screenName.NONE;
                }
            }
            else if (currentScreen == screenName.M_MAKING)
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                MpMatchMaking.instance.back();
            }
        }
    }

    public void mpLoadEditTeam()
    {
        Adscalls.instance.Multiplayer_Options_Menu("Team_creation");
        // An empty logo or the value "logo-white" counts as having no team yet. The new-user path
        // leaves currentScreen unchanged, so Escape there goes through back().
        if(string.IsNullOrEmpty(NkSessionMgr.mgr.profile.team_logo) || NkSessionMgr.mgr.profile.team_logo == "logo-white")
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().show_ForNewUser();
        }
        else
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().show_ForEdit();
            currentScreen = screenName.E_TEAM;
        }
    }

    public void mpLoadMatchSettings()
    {
        // Without a session this only logs and returns, so the button does nothing visible.
        if (NkSessionMgr.mgr._session == null)
        {
            Debug.Log("MpModeScreen::mpLoadMatchSettings button");
            return;
        }
       

        // Players with no team are sent to team creation instead, and the "Play_match" analytics
        // event is not sent.
        if (string.IsNullOrEmpty(NkSessionMgr.mgr.profile.team_logo) || NkSessionMgr.mgr.profile.team_logo == "logo-white")
        {
            mpLoadEditTeam();
            return;
        }
        Adscalls.instance.Multiplayer_Options_Menu("Play_match");
        InstantiateMpMatchSettings.instance.InstantiatePrefab().show();
        currentScreen = screenName.M_SETTING;
    }

    public void back()
    {
            // Hands control back to LoadGameMenu, then refreshes its mailbox count badge.
            LoadGameMenu.instance.backFromMpMode();

        LoadGameMenu.instance.setMailBoxCount();
    }
}
