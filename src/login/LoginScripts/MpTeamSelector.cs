using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Creates or edits the user's multiplayer team: its name, its logo and its eleven players; confirming saves the name
// (and a changed logo) and opens the team strategy screen to order the players.
public class MpTeamSelector : MonoBehaviour {
    public InputField teamNameInput;
    public Image teamLogoImage;
    public Text teamSelectionCriteriaText;

    [Header("FTUE Elements")]
    public GameObject ftueBG;
    public Transform ftueParentLeft;
    public Transform ftueParentRight;
    public Transform myParentTransform;
    public Transform myParentTransform2;
    public GameObject editNameGO;
    public GameObject editLogoGO;
    public GameObject selectPlayerGO;
    public GameObject autoSelectGO;
    public GameObject confirmTeamGO;
    public GameObject teamSelectionCriteria;

    public string teamLogo;
    public List<PlayerInfo> selectedPlayers = new List<PlayerInfo>();

    private const int teamSize = 11;
    private const int minBowlers = 5;

    private void Awake() {
        teamNameInput.onEndEdit.AddListener(editNameDone);
    }

    public void show_ForNewUser() {
        show();
        MpMainMenuFTUE.instance.showEditTeam();
    }

    public void show_ForEdit() {
        show();
        DataStorage.fetchTeamAndStrategy(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, (strategy) => {
            if(strategy != null) {
                selectedPlayers = strategy.team.Select(k => AllPlayerData.allPlayerInfos[k]).ToList();
            }
        }, (error) => {
            Debug.Log("MpTeamSelector:show_ForEdit()>>    " + error.Message);
        });
    }

    private void show() {
        gameObject.SetActive(true);
        LocalUserProfile profile = NkSessionMgr.mgr.profile;
        teamNameInput.text = profile.team_name;
        setLogo(string.IsNullOrEmpty(profile.team_logo) || profile.team_logo == "logo-white" ? "LOGO 1" : profile.team_logo);
        selectedPlayers = new List<PlayerInfo>();
    }

    public void editNameDone(string teamName) {
        MpMainMenuFTUE.instance.editTeamDone();
        MpMainMenuFTUE.instance.showSelectLogo();
    }

    public void editLogoButton() {
        InstantiateLogoSelector.instance.InstantiatePrefab().show((logo) => {
            setLogo(logo);
            MpMainMenuFTUE.instance.logoSelectionDone();
            MpMainMenuFTUE.instance.showSelectPlayers();
        }, teamLogo);
    }

    private void setLogo(string logo) {
        teamLogo = logo;
        teamLogoImage.sprite = LogoUtil.getLogo(logo);
    }

    private static bool bowls(PlayerInfo p) {
        return p.role == "BOWLER" || p.role == "ALL_ROUNDER";
    }

    // the one who keeps wicket in a match (Team takes him by his keeping)
    private static bool keeps(PlayerInfo p) {
        return p.role == "KEEPER";
    }

    // the best keeper, the best bowlers, then the best batsmen of the multiplayer players
    public void autoSelectButton() {
        PlayerInfo[] pool = AllPlayerData.apd.allMPPlayerInfo;
        List<PlayerInfo> bowlers = pool.Where(bowls).OrderByDescending(p => p.bowlingSkill).Take(minBowlers).ToList();
        PlayerInfo keeper = pool.Where(keeps).OrderByDescending(p => p.ability.wicketKeeping).First();
        selectedPlayers = pool.Where(p => !keeps(p)).Except(bowlers).OrderByDescending(p => p.battingSkill).Take(teamSize - bowlers.Count - 1).Append(keeper).Concat(bowlers).ToList();
        MpMainMenuFTUE.instance.playerSelectionDone();
        MpMainMenuFTUE.instance.showConfirmTeam();
    }

    public void teamSelectionCriteriaForFTUE() {
        teamSelectionCriteriaText.text = "PICK " + teamSize + " PLAYERS WITH AT LEAST " + minBowlers + " BOWLERS OR ALL ROUNDERS AND A WICKET KEEPER";
    }

    public void confirmTeamButton() {
        if(string.IsNullOrEmpty(teamNameInput.text) || selectedPlayers.Count != teamSize || selectedPlayers.Count(bowls) < minBowlers || !selectedPlayers.Any(keeps)) {
            teamSelectionCriteriaForFTUE();
            ModalPanel.Instance().Alert("Enter a team name and " + teamSelectionCriteriaText.text.ToLower(), () => { }, "OKAY");
            return;
        }
        MpMainMenuFTUE.instance.confirmTeamDone();
        LocalUserProfile profile = NkSessionMgr.mgr.profile;
        if(!string.IsNullOrEmpty(profile.team_logo) && profile.team_logo != teamLogo) {
            DataStorage.updateTeamLogo(NkSessionMgr.mgr._client, teamLogo, (done) => { }, (error) => { });
        }
        DataStorage.updateUserName(NkSessionMgr.mgr._client, teamNameInput.text, (done) => {
            NkSessionMgr.mgr.fetchUserProfile();
            gameObject.SetActive(false);
            InstantiateTeamStrategyScreen.instance.InstantiatePrefab();
            TeamStrategyScreen.instance.show(teamLogo, true);
            TeamStrategyScreen.instance.setData(selectedPlayers);
        }, (error) => {
            ModalPanel.Instance().Alert("Unable to save your team, try again", () => { }, "OKAY");
        });
    }

    public void backButton() {
        gameObject.SetActive(false);
    }
}
