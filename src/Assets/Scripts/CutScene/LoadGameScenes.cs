/*
 * Drives the match cut-scene UI. Load methods fill a screen's data, and the matching Gone methods
 * close a cut scene by setting cutSceneEnded on that scene's singleton. Start restores a saved
 * match when save mode is on, then sets the static instance, requests a bottom ad placement if
 * available and picks random pitch and weather sprites. Update2 runs timers that close the runner
 * and partnership stat screens after four seconds or at a tap, and it clears the pop-up flag after
 * five.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadGameScenes : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, not Awake, after the save-mode restore, so code that reads it before this
	/// Start runs gets whatever it held before.
	/// </summary>
	public static LoadGameScenes instance;

	public bool pitchReportScreen ;
	public bool strikerStatsScreen ;
	public bool runnerStatsScreen ;
	public bool bowlerStatsScreen ;
	public bool partnershipScreen ;

	/// <summary>
	/// Index drawn in Start that decides which pitch sprite pitchType shows.
	/// </summary>
	public int pitchCount ;
	public int stadiumCount ;
	public int weatherCount ;

	public Sprite pitchT1 ;
	public Sprite pitchT2 ;
	public Sprite pitchT3 ;
	public Sprite weatherT1 ;
	public Sprite weatherT2 ;
	public Sprite weatherT3 ;

	public GameObject pitchType ;
	public GameObject stadiumType ;
	public GameObject weatherType ;

	/// <summary>
	/// Start stores the drawn weather index here, not in weatherCount.
	/// </summary>
	public int pitchCounter=0;
	public int weatherCounter=0;
	/// <summary>
	/// Seconds the runner stats screen has been open, counted in Update2 and reset to 0 when the
	/// screen closes.
	/// </summary>
	public float runnerStatsScreenCounter = 0 ;
	public float partnershipScreenCounter = 0 ;
	public string runnerName ;
	public string strikerType;
	public string runnerType;
	public string bowlerType;
	public GameObject yourTeamName;
	public string yourTeamNameStr;
	public Image yourTeamFlag;
	public Image countryImageBg;

	public GameObject bowlerStat;

	/// <summary>
	/// Set elsewhere; Update2 clears it five seconds after it turns true.
	/// </summary>
	public bool showPopUpCalled;
	private float showPopUpsCount;

	public Button battinsSelectionNextBtn;

	[Header("GameObjects")]
	public Color mpYourTeamBgColor;
	public Color mpOppoTeamBgColor;

	void Awake(){
	}
	/// <summary>
	/// Waits three seconds, then shows only the first queued in-app message, because the loop
	/// breaks after its first pass.
	/// </summary>
	IEnumerator testIenum() {
		yield return new WaitForSeconds(3);
		if (MpInAppNotification.instance != null) {
			if (MpInAppNotification.instance.inAppMessages.Count > 0) {
				for (int i = 0; i < MpInAppNotification.instance.inAppMessages.Count; i++) {
					NotificationMessage.nm.ComeAndShow(MpInAppNotification.instance.inAppMessages [i], true);
					break;
				}
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (testIenum ());

		// In save mode the saved match is deserialised first, so the team, field type and
		// arrangement values read below come from the save.
		if (SaveMode.instance.isUserPlayingSaveMode) {
			Umpire.ump.Deserialise ();
			// Flags are copied from the team list entry with the same name; a team with no
			// matching name keeps its current flag.
			foreach (var item in AllTeamData.atd.allTeams) {
				if (item.teamName == Match.mmd.yourTeam.teamName) {
					Match.mmd.yourTeam.flag = item.flag;
				}
				if (item.teamName == Match.mmd.opponentTeam.teamName) {
					Match.mmd.opponentTeam.flag = item.flag;
				}
			}
			// The last slot of fieldArrangements holds the manual layout, so a manual field type
			// selects that slot; otherwise the saved arrangement index is used.
			if (Match.mmd.selectedFieldingType == "manual") {
				FieldManager.fm.activeIndex = FieldManager.fm.fieldArrangements.Length - 1;
			} else {
				FieldManager.fm.activeIndex = Match.mmd.currentFeildArrangement;
			}

			FieldView.instance.arrangementIndex = Match.mmd.currentFeildArrangement;
			FieldManager.fm.currentArrangement = FieldManager.fm.fieldArrangements [FieldManager.fm.activeIndex];

			// If the save holds no manual arrangement, the last slot is adopted as it; otherwise
			// the saved one is written into the last slot, so both end up referring to the same
			// arrangement.
			if (Match.mmd.manualFieldArrangement == null) {
				Match.mmd.manualFieldArrangement = FieldManager.fm.fieldArrangements [FieldManager.fm.fieldArrangements.Length - 1];
			} else {
				FieldManager.fm.fieldArrangements [FieldManager.fm.fieldArrangements.Length - 1] = Match.mmd.manualFieldArrangement;
			}
		} else {
			// Outside save mode the manual arrangement is always taken from the last arrangement
			// slot.
			Match.mmd.manualFieldArrangement = FieldManager.fm.fieldArrangements [FieldManager.fm.fieldArrangements.Length - 1];
		}
		instance = this;

		if (SwitchKill.IsNcAdsAvailable) {
			NeocortexData.Neocortex.onPlayingG (NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
		}
		showPopUpCalled = false;
		pitchReportScreen = false;
		// The drawn index is matched against the three pitch sprites to choose the one shown.
		pitchCount = UnityEngine.Random.Range (0, 2);
		if (pitchCount == 0) 
		{
			pitchType.GetComponent<Image> ().sprite = pitchT1;
		} 
		else if (pitchCount == 1)
		{
			pitchType.GetComponent<Image> ().sprite = pitchT2;
		}
		else if (pitchCount == 2) 
		{
			pitchType.GetComponent<Image> ().sprite = pitchT3;
		}

		// Weather uses the same pattern as pitch, drawing an index and then matching it against
		// the three weather sprites.
		weatherCounter = UnityEngine.Random.Range (0, 2);
		if (weatherCounter == 0) 
		{
			weatherType.GetComponent<Image> ().sprite = weatherT1;
		}
		else if (weatherCounter == 1)
		{
			weatherType.GetComponent<Image> ().sprite = weatherT2;
		}
		else if (weatherCounter == 2)
		{
			weatherType.GetComponent<Image> ().sprite = weatherT3;
		}
	}

	void Update ()
	{
		// Only while the toss cut scene is active and not ended does Escape show the notice; the
		// key itself is not handled here.
		if (CutSceneManager.csm.activeCutScene == TossCutScene.instance) {
			if (!TossCutScene.instance.cutSceneEnded) {
				if (Input.GetKeyDown (KeyCode.Escape)) {
					NotificationMessage.nm.ComeAndShow ("Back key will not work on this screen");
				}
			}
		}
	}

	/// <summary>
	/// Time scale saved before the tutorial-exit dialog freezes time, and restored if the player
	/// answers NO.
	/// </summary>
	public float timeScaleCache;
	
	public void Update2(){
        // A mouse-up sets the counter to 5, so the check below ends the screen on the same call
        // instead of waiting out the four seconds.
        if (runnerStatsScreen) {
            runnerStatsScreenCounter += Time.deltaTime;
            if (Input.GetMouseButtonUp(0)) {
                runnerStatsScreenCounter = 5;
            }
        }

        // Without a tap, at 60 frames per second the counter passes 4 after about 241 frames; the
        // scene is marked ended and the flag and counter are reset so the next loadRunnerstats
        // starts fresh.
        if (runnerStatsScreenCounter > 4 && runnerStatsScreen) {
            CurrentRunnerStatsCutScene.instance.cutSceneEnded = true;
            runnerStatGone();
            runnerStatsScreen = false;
            runnerStatsScreenCounter = 0;
        }
        // The partnership screen uses the same four-second or tap timing as the runner screen.
        if (partnershipScreen) {
            partnershipScreenCounter += Time.deltaTime;
            if (Input.GetMouseButtonUp(0)) {
                partnershipScreenCounter = 5;
            }
        }

        if (partnershipScreenCounter > 4 && partnershipScreen) {
            CurrentPartnerShipStatsCutscene.instance.cutSceneEnded = true;
            partnerShipStatGone();
            partnershipScreen = false;
            partnershipScreenCounter = 0;
        }
		// Pop-up flag lifetime: once showPopUpsCount passes 5 seconds, both the flag and the count
		// are reset.
		if (showPopUpCalled) {
			showPopUpsCount += Time.deltaTime;
		}
		if (showPopUpsCount > 5 && showPopUpCalled) {
			showPopUpCalled = false;
			showPopUpsCount = 0;
		}
	}

	public void targetScreenGone(){
		TargetCutScene.instance.cutSceneEnded = true;
	}

	/// <summary>
	/// Load team and players ,players types (batsman / bowler)
	/// </summary>
	public void loadBattingSquadSelection ()
	{
		// The team name is upper-cased for display, and the flag sprite comes from the current
		// match's own team.
		yourTeamNameStr = string.Empty + Match.mmd.yourTeam.teamName.ToUpper ();
		yourTeamName.GetComponent<Text> ().text = yourTeamNameStr;
		yourTeamFlag.sprite = Match.mmd.yourTeam.flag;
		// Multiplayer shows the country background in the your-team colour; single-player sets the
		// other colour but disables the image.
		if (Match.mmd.isMultiplayerMatch) {
			countryImageBg.enabled = true;
			countryImageBg.color = instance.mpYourTeamBgColor;
		} else {
			countryImageBg.color = instance.mpOppoTeamBgColor;
			countryImageBg.enabled = false;
		}
		PlayerAssign.instance.assignPlayerInfo ();
	}
	/// <summary>
	/// Closes the batting squad screen only when the batting team has both currentBatsman and
	/// runner set; each check also records its result in PlayerSelectionBtn's static flags.
	/// </summary>
	public void battingSquadGone ()
	{
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		Team team = Match.mmd.currentInnings.battingTeam;
		if (team.currentBatsman != null) {
			PlayerSelectionBtn.batsManSelected = true;
		} else {
			PlayerSelectionBtn.batsManSelected = false;
		}
		if (team.runner != null) {
			PlayerSelectionBtn.RunnerSelected = true;
		} else {
			PlayerSelectionBtn.RunnerSelected = false;
		}
		if (PlayerSelectionBtn.batsManSelected == true && PlayerSelectionBtn.RunnerSelected == true) {
			BatSelectionCutscene.instance.cutSceneEnded = true;
			BatSelectionCutscene.instance.setPanelGoing ();
		}
	}

	public void BackToMenu(){
		ScreenManager.sm.LoadGameScene ("MainMenu");
	}

	/// <summary>
	/// battingTeamSheet
	/// </summary>
	public void loadbattingTeamSheet ()
	{
		PlayerAssign.instance.assignPlayerInfo ();
	}
	public void BattingSheetGone ()
	{
		BattingScoreCardCutScene.instance.cutSceneEnded = true;
	}
	/// <summary>
	/// bowlingTeamSheet
	/// </summary>
	public void loadbowlingTeamSheet ()
	{
		PlayerAssign.instance.assignPlayerInfo ();
	}
	public void BowlingSheetGone ()
	{
		BowlingScorecardCutScene.instance.cutSceneEnded = true;
	}

	/// <summary>
	/// Current Stats
	/// </summary>
	public void loadRunnerstats(){
		// Setting this flag starts the Update2 timer that later closes this screen.
		runnerStatsScreen = true;
		// Expects battingTeam.runner to be set, because its info is read here without a null
		// check.
		runnerName = Match.mmd.currentInnings.battingTeam.runner.info.name;
		if (Match.mmd.currentInnings.battingTeam.runner.info.isRightHanded) {
			runnerType = "Right Hand Batsman";
		} else {
			runnerType = "Left Hand Batsman";
		}
	}
	public void runnerStatGone ()
	{
		CurrentRunnerStatsCutScene.instance.cutSceneEnded = true;
	}
	/// <summary>
	/// PartnerShip Stats
	/// </summary>
	public void loadPartnershipStats(){
        // Hides the bowler stat panel before the partnership timer starts.
        bowlerStat.SetActive (false);
		partnershipScreen = true;
	}
	public void partnerShipStatGone ()
	{
		CurrentPartnerShipStatsCutscene.instance.cutSceneEnded = true;

	}
	public void loadpauseScreen(){
		Debug.Log("PauseMenu : loadpauseScreen() ");
		// Outside every tutorial mode the regular pause menu opens, with a pause-menu ad placement
		// when ads are available.
		if (!Prefences.p.IsFTUE && !Prefences.p.IsBattingTutorial && !Prefences.p.IsBowlingTutorial) {
			PauseMenu.pm.pauseBtn ();
			if (SwitchKill.IsNcAdsAvailable) {
				NeocortexData.Neocortex.onPauseMenuG (NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
			}
		} else {
			// In tutorials, time is frozen while the exit question is shown, and the previous
			// scale is kept so that a NO answer can restore it.
			timeScaleCache = Time.timeScale;
			Time.timeScale = 0;
			ModalPanel.Instance ().Choice ("Do you want to exit tutorial mode?", 
				() => {
					// The YES branch leaves at time scale 0.9, clears the tutorial flags and goes
					// to the main menu through the pause menu.
					Time.timeScale = 0.9f;
					SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
					Time.timeScale = 0.9f;
					TutorialManager.instance.isFTUEActive = false;
					Prefences.p.IsFTUE = false;
					Prefences.p.FTUEStartedFromSettings = false;
					PauseMenu.pm.mainMenuBtn ();
				}, 
				() => {
					SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
					Time.timeScale = timeScaleCache;
				}, "YES", "NO");
		}
	}
	public void pauseGone(){
		PauseCutScene.instance.cutSceneEnded = true;
	}
	public void Serialize ()
	{
	}
}
