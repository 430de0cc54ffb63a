/*
 * Represents one match card in the tournament list. refreshUI turns isMatchActive, isMatchUnlocked
 * and isMatchCompleted into colours, icons and a status label, and a button click starts the
 * match. selectMatch marks this card active, reports it to TournamentManager, then loadToGameScene
 * checks for an unfinished tournament match saved under SaveMode.TournamentMatchUniqueKey. It
 * either asks through ModalPanel whether to resume or discard that match, or goes straight to
 * loadGame, which fills Match.mmd from the config and loads the game scene. eventCalls then sends
 * analytics events, some of them gated by one-time PlayerPrefs flags. The scroll view sets the
 * flags right after instantiation, before Start calls refreshUI.
 */
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class TournamentMatch : MonoBehaviour
{
	public Image userTeamImage;
	public Image matchTeamImage;
	public Text userTeamText;
	public Text matchTeamText;
	public Text titleText;
	public Text statusText;
	/// <summary>
	/// In refreshUI, active outranks unlocked, and anything else counts as locked; isMatchCompleted
	/// is applied on top of these.
	/// </summary>
	public bool isMatchUnlocked;
	public bool isMatchActive;
	public bool isMatchCompleted;
	public string momPLayerName;
	public int momPoints;
	public Button btn;
	/// <summary>
	/// The index selects the opponent in tournamentTeams and is reported to analytics as index + 1.
	/// </summary>
	public int index;

	//color coding
	public Image bgImage;
	public Image vsGlowImage;
	public Image vsImage;
	public Image bottomBar;
	public Image currentIcon;
	public Image lockedIcon;
	public Image winIcon;
	public Image currentCornerIcon;
	public GameObject fadeImage;

	public CurrentTournamentConfig loadedConfig;
	public Color32 wonColor;
	public Color32 activeColor;

	// Use this for initialization
	void Start ()
	{
		// These assignments replace any inspector values every time Start runs.
		wonColor = new Color32 (225, 197, 108, 255);
		activeColor = new Color32 (128, 190, 252, 255);
		btn.onClick.AddListener (selectMatch);
		refreshUI ();
	}

	void selectMatch ()
	{
		// Clears the active flag on every stored match; this view's own flag is passed on to
		// selectedMatchIdentifier.
		foreach (TournamentMatchData t in TournamentManager.instance.currentTournamentConfig.tournamentMatches) {
			t.isMatchActive = false;
		}
		isMatchActive = true;
		TournamentManager.instance.selectedMatchIdentifier (this, index);
		loadToGameScene ();
	}

	void loadToGameScene ()
	{
		// All tournament matches share one save key, so only one unfinished tournament match is
		// kept at a time.
		SaveMode.currentMatchKey = SaveMode.TournamentMatchUniqueKey;

		string PREF_INFO = string.Empty;
		// Branches: with no save, or a save without a version key, play starts directly. Another
		// match of the same tournament, or a different tournament, offers to discard the save. The
		// same match goes through a version check and then offers resume or new.
		if (RSManager.ContainsKey (SaveMode.currentMatchKey)) {
			//Check if it has version number Beacause of post update and pre UpdatevesionNumber match Version is mismatched
			if (PlayerPrefs.HasKey (SaveMode.currentMatchKey + "_versionnumber")) {
				// currentMatchIndex is compared as a string with the stored last match index.
				if (TournamentManager.instance.currentTournamentConfig.name == TournamentManager.instance.getLastSelectedTournamentName ()
						&& TournamentManager.instance.currentTournamentConfig.currentMatchIndex.ToString () != TournamentManager.instance.getLastSelectedMatchIndex ()) {

					//Ask popup to start new Match or resume the older of the Same tournament as "You have unfinised Match
					if (!ModalPanel.Instance ().modalPanelObject.activeSelf) {
						ModalPanel.Instance ().modalPanelObject.SetActive (true);
						// The stored index is zero-based, so "2" is shown as Match 3; int.Parse
						// throws if the stored value is not numeric.
						string message = "You have an unfinished Match " + (int.Parse (TournamentManager.instance.getLastSelectedMatchIndex ()) + 1) + " in " + TournamentManager.instance.getLastSelectedTournamentName () + "!\nDo you want to start a new match?";
						// YES deletes the save entry and its version and info keys before starting
						// fresh; NO only closes the panel and leaves the save in place.
						ModalPanel.Instance ().Choice (message, () => {
							//Remove RSManager Key and set teh playerpref key with theh version number
							RSManager.Remove (SaveMode.currentMatchKey);
							PlayerPrefs.DeleteKey (SaveMode.currentMatchKey + "_versionnumber");
							string PREF_INFO_2 = SaveMode.currentMatchKey + "_info";
							PlayerPrefs.DeleteKey (PREF_INFO_2);
							loadGame ();
							eventCalls ();
						}, () => {
							ModalPanel.Instance ().ClosePanel ();
						}, "YES", "NO");
					} 
				} else if (TournamentManager.instance.currentTournamentConfig.name != TournamentManager.instance.getLastSelectedTournamentName ()) {

					//Ask popup to start new Match or resume the older of the  different tournament as "You have unfinised Match
					if (!ModalPanel.Instance ().modalPanelObject.activeSelf) {
						ModalPanel.Instance ().modalPanelObject.SetActive (true);
						string message = "You have an unfinished Match " + (int.Parse (TournamentManager.instance.getLastSelectedMatchIndex ()) + 1) + " in  \n" + TournamentManager.instance.getLastSelectedTournamentName () + "!\nDo you want to start a new match?";
						ModalPanel.Instance ().Choice (message, () => {
							//Remove RSManager Key and set teh playerpref key with theh version number
							RSManager.Remove (SaveMode.currentMatchKey);
							string PREF_INFO_2 = SaveMode.currentMatchKey + "_info";
							PlayerPrefs.DeleteKey (PREF_INFO_2);
							PlayerPrefs.DeleteKey (SaveMode.currentMatchKey + "_versionnumber");
							loadGame ();
							eventCalls ();
						}, () => {
							ModalPanel.Instance ().ClosePanel ();
						}, "YES", "NO");
					} 
				} else {

					//Load the data normally
					string SAVE_GAME_version_key = SaveMode.currentMatchKey + "_versionnumber";
					// A missing version key reads as "0". A mismatch with Application.version
					// blocks resuming unless isSaveModeCompatible is set.
					if (PlayerPrefs.GetString (SAVE_GAME_version_key, "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible) {
						if (!ModalPanel.Instance ().modalPanelObject.activeSelf) {
							ModalPanel.Instance ().modalPanelObject.SetActive (true);
							// Both callbacks are shown; the first discards the save and starts a
							// new match.
							ModalPanel.Instance ().Alert ("Sorry, your unfinished game can't be resumed due to game condition changes in this update", () => {
								PlayerPrefs.DeleteKey (SAVE_GAME_version_key);
								RSManager.Remove (SaveMode.currentMatchKey);
								string PREF_INFO_2 = SaveMode.currentMatchKey + "_info";
								PlayerPrefs.DeleteKey (PREF_INFO_2);
								loadGame ();
								eventCalls ();
							}, () => { ModalPanel.Instance ().ClosePanel (); });
						}
					} else {
						if (!ModalPanel.Instance ().modalPanelObject.activeSelf) {
							ModalPanel.Instance ().modalPanelObject.SetActive (true);
							//Backward Compatiable with previous build 
							string PREF_INFO_LOCAL = SaveMode.currentMatchKey + "_info";
							string MESSAGE = string.Empty;
							if (PlayerPrefs.HasKey (PREF_INFO_LOCAL)) {
								// Reads at least six stored values. When element 5 equals "first",
								// element 4 is shown plain; otherwise it is labelled TRG.
								string[] Preferences = SaveMode.instance.getSavedMatchData (PREF_INFO_LOCAL);
								if (Preferences [5] == "first") {
									MESSAGE = "You have an unfinished game!\n" + Preferences [0] + " v " + Preferences [1] + " : " + Preferences [0] + " " + Preferences [2] + "/" + Preferences [3] + " (" + Preferences [4] + ")" + "\nWould you like to continue?";
								} else {
									MESSAGE = "You have an unfinished game!\n" + Preferences [0] + " v " + Preferences [1] + " : " + Preferences [0] + " " + Preferences [2] + "/" + Preferences [3] + " (TRG :" + Preferences [4] + ")" + "\nWould you like to continue?";
								}
							} else {
								MESSAGE = "Would you like to continue with unfinished game?";
							}
							//Resume the Local
							ModalPanel.Instance ().Choice (MESSAGE, () => {
								SaveMode.instance.isUserPlayingSaveMode = true;
								Match.mmd.gameMode = GameMode.tournamentBlitz;
								ScreenManager.sm.LoadGameScene ("GameSceneG");
								eventCalls ();
							}, () => {
								//New Game
								RSManager.Remove (SaveMode.currentMatchKey);
								PlayerPrefs.DeleteKey (SaveMode.currentMatchKey + "_versionnumber");
								string PREF_INFO_2 = SaveMode.currentMatchKey + "_info";
								PlayerPrefs.DeleteKey (PREF_INFO_2);
								loadGame ();
								eventCalls ();
							}, () => {
								//CLose
								ModalPanel.Instance ().ClosePanel ();
							});
						} 
					}
				}
			} else {
				loadGame ();
				eventCalls ();
			}
		} else {
			//If it doesnot have the game save ,then directly start the game
			loadGame ();
			eventCalls ();
		}
		// Runs straight after the branch, before any dialog answer, so the config and
		// LastPLayedTournament are saved even if the player cancels.
		TournamentManager.instance.saveCurrentTournamentConfig ();
		PlayerPrefs.SetString ("LastPLayedTournament", TournamentManager.instance.currentTournamentConfig.name);
	}

	void loadGame ()
	{
		Match.mmd.noOfOvers = TournamentManager.instance.currentTournamentConfig.oversInMatch;
		Match.mmd.difficulty = TournamentManager.instance.currentTournamentConfig.difficulty;
		Match.mmd.gameMode = GameMode.tournamentBlitz;
		// Picks the bowling sequence at oversInMatch's position in overLimit. If oversInMatch is
		// missing from overLimit, IndexOf returns -1 and indexing throws.
		Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray [Array.IndexOf (TournamentManager.instance.currentTournamentConfig.overLimit, TournamentManager.instance.currentTournamentConfig.oversInMatch)];
		Match.mmd.gameMode.mode = Mode.FULLGAME;
		// Integer division, clamped to 1..10: 20 overs give 4, 3 overs give 0 and then 1, and 60
		// overs give 12 and then 10.
		Match.mmd.overLimitPerBowler = Mathf.Clamp (Match.mmd.noOfOvers / 5, 1, 10);
		Match.mmd.yourTeam = TournamentManager.instance.currentTournamentConfig.userTeam;
		Match.mmd.opponentTeam = TournamentManager.instance.currentTournamentConfig.tournamentTeams [index];
		Match.mmd.isMultiplayerMatch = false;
		if(Prefences.p.IsSoundActive()){
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
		}
		ScreenManager.sm.LoadGameScene ("GameSceneG");
	}

	void eventCalls(){
		// The tournament-start event fires only for the first match, and only while the tournament
		// is not yet won.
		if (index == 0 && !TournamentManager.instance.currentTournamentConfig.isTournamentWon) {
			Adscalls.instance.Tournament_Start (TournamentManager.instance.currentTournamentConfig.name, TournamentManager.instance.currentTournamentConfig.userTeam.fullName, TournamentManager.instance.currentTournamentConfig.oversInMatch.ToString (), TournamentManager.instance.currentTournamentConfig.difficulty);
			// One-time flags default to 1 and are set to 0 once sent. While FTUE is active they
			// are skipped without being cleared, so they fire on a later start.
			if (!Prefences.p.IsFTUE && PlayerPrefs.GetInt ("first_Tournament_Start", 1) == 1) {
				Adscalls.instance.FIRST_Tournament_Start (TournamentManager.instance.currentTournamentConfig.name, TournamentManager.instance.currentTournamentConfig.userTeam.fullName, TournamentManager.instance.currentTournamentConfig.oversInMatch.ToString (), TournamentManager.instance.currentTournamentConfig.difficulty);
				PlayerPrefs.SetInt ("first_Tournament_Start", 0);
			}
		}
		if (!Prefences.p.IsFTUE && PlayerPrefs.GetInt ("First_Mathc_Start", 1) == 1) {
			Adscalls.instance.TDFirst_Match_start (Match.mmd.gameMode.mode.ToString (), TournamentManager.instance.currentTournamentConfig.userTeam.fullName, TournamentManager.instance.currentTournamentConfig.tournamentTeams [index].fullName, TournamentManager.instance.currentTournamentConfig.oversInMatch.ToString (), "Tournament",Prefences.p.hasAdvanceBattingControls());
			PlayerPrefs.SetInt ("First_Mathc_Start", 0);
		}	
		// These two events fire on every match start.
		Adscalls.instance.Tournament_Match_Start(TournamentManager.instance.currentTournamentConfig.name,""+(index+1),TournamentManager.instance.currentTournamentConfig.userTeam.fullName,TournamentManager.instance.currentTournamentConfig.tournamentTeams[index].fullName,TournamentManager.instance.currentTournamentConfig.oversInMatch.ToString(),TournamentManager.instance.currentTournamentConfig.difficulty);
		Adscalls.instance.TDMatch_start (Match.mmd.gameMode.mode.ToString (), TournamentManager.instance.currentTournamentConfig.userTeam.fullName, TournamentManager.instance.currentTournamentConfig.tournamentTeams [index].fullName, TournamentManager.instance.currentTournamentConfig.oversInMatch.ToString (), "Tournament",Prefences.p.hasAdvanceBattingControls());

		if (!Prefences.p.IsFTUE && PlayerPrefs.GetInt ("first_Tournament_Match_Start", 1) == 1) {
			Adscalls.instance.FIRST_Tournament_Match_Start (TournamentManager.instance.currentTournamentConfig.name, "" + (index + 1), TournamentManager.instance.currentTournamentConfig.userTeam.fullName, TournamentManager.instance.currentTournamentConfig.tournamentTeams [index].fullName, TournamentManager.instance.currentTournamentConfig.oversInMatch.ToString (), TournamentManager.instance.currentTournamentConfig.difficulty);
			PlayerPrefs.SetInt ("first_Tournament_Match_Start", 0);
		}	
	}

	public void refreshUI ()
	{
		// The title comes from the GameObject name, which the scroll view sets to "Match N".
		titleText.text = gameObject.name;
		if (isMatchActive) {
			//setting as the current match
			fadeImage.SetActive(false);
			bgImage.color = Color.white;
			statusText.text = "RESUME";
			currentCornerIcon.enabled = false;
			currentIcon.enabled = true;
			lockedIcon.gameObject.SetActive (false);
			winIcon.enabled = false;
		} else if (isMatchUnlocked) {
			//default-state of a match
			fadeImage.SetActive(false);
			bgImage.color = Color.white;
			statusText.text = "PLAY";
			currentCornerIcon.enabled = false;
			currentIcon.enabled = false;
			lockedIcon.gameObject.SetActive (false);
			winIcon.enabled = false;
		} else if (!isMatchUnlocked) {
			//setting teh match as locked
			fadeImage.SetActive(true);
			bgImage.color = Color.grey;
			statusText.text = "LOCKED";
			currentCornerIcon.enabled = false;
			currentIcon.enabled = false;
			lockedIcon.gameObject.SetActive (true);
			winIcon.enabled = false;
		}
		// Completion overrides the status set above; the champion branch applies only to a card
		// named "Winning Card".
		if (isMatchCompleted) {
			if (this.gameObject.name == "Winning Card") {
				titleText.text = "YOU WON";
				statusText.text = "CHAMPION";
				currentCornerIcon.enabled = false;
				currentIcon.enabled = false;
				lockedIcon.gameObject.SetActive (false);
				winIcon.enabled = true;
			} else {
				statusText.text = "WON";
				currentCornerIcon.enabled = true;
				// In the end the corner icon is hidden but holds the win sprite, and the lock
				// icon's object is deactivated.
				lockedIcon.enabled = false;
				currentCornerIcon.sprite = winIcon.sprite;
				currentCornerIcon.enabled = false;
				currentIcon.enabled = false;
				lockedIcon.gameObject.SetActive (false);
				winIcon.enabled = true;
			}
		}
	}
}
