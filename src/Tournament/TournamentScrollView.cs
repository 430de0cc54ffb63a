/*
 * Builds the tournament list screen. Each tournament item is first filled, by position, from the
 * manager's static configuration. Any state saved in PlayerPrefs as JSON under "tempTour_" plus
 * the tournament name then overwrites it. After each item loads, won tournaments unlock their
 * successor and the item redraws. A saved tournament that was the last one played, and is still
 * active and not won, is copied into TournamentManager's current config and reopens straight into
 * match selection, marked by hasSavedData. The two close handlers use that flag to choose between
 * leaving tournament mode and going back to team selection.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TournamentScrollView : MonoBehaviour {

	/// <summary>
	/// Set in Awake. Other screens reach this component through it, and unlockNextTournament reads
	/// the list through it too.
	/// </summary>
	public static TournamentScrollView instance;
	public GameObject tournamentTeamSelectionScreen;
	public GameObject matchSelectScreen;

	public Text infoBoxTitleText;
	public Text infoBoxDescriptionText;

	/// <summary>
	/// Holds one entry per initialized item, in the same order as allTournamentsConfig, so index
	/// i+1 is the tournament after index i.
	/// </summary>
	public List<Tournament> tempTournaments = new List<Tournament> ();
	Tournament tempTournament;
	public SnapScrolling ssv;

	// Use this for initialization
	void Awake () {
		instance = this;
		tournamentTeamSelectionScreen.SetActive (false);
	}

	/// <summary>
	/// Pairs newItem[i] with allTournamentsConfig[i] by index, so the config needs at least as many
	/// entries as there are items. Each call starts the list over and marks every tournament
	/// inactive and not won before any saved state is applied.
	/// </summary>
	public void InitializeNewItem(GameObject[] newItem) {
		tempTournaments.Clear ();
		for (int i = 0; i < newItem.Length; i++) {
			newItem [i].SetActive (true);
			tempTournament = newItem [i].GetComponent<Tournament> ();
			tempTournament.type=TournamentManager.instance.allTournamentsConfig[i].type;
			tempTournament.name=TournamentManager.instance.allTournamentsConfig[i].name;
			tempTournament.imageName=TournamentManager.instance.allTournamentsConfig[i].imageName;
			tempTournament.description=TournamentManager.instance.allTournamentsConfig[i].description;
			tempTournament.lockedUnlockedStatus=TournamentManager.instance.allTournamentsConfig[i].lockedUnlockedStatus;
			tempTournament.matchesCount=TournamentManager.instance.allTournamentsConfig[i].matchesNumber;
			// overLimit and the team names are copied element by element into new arrays, so later
			// changes to these arrays on the tournament do not reach the config arrays.
			tempTournament.overLimit=new int[TournamentManager.instance.allTournamentsConfig[i].overLimit.Length];
			tempTournament.isTournamentActive=false;
			tempTournament.isTournamentWon=false;
			for(int x=0;x<TournamentManager.instance.allTournamentsConfig[i].overLimit.Length;x++){
				tempTournament.overLimit[x]=TournamentManager.instance.allTournamentsConfig[i].overLimit[x];
			}

			tempTournament.tournamentTeamNames=new string[TournamentManager.instance.allTournamentsConfig[i].teamsName.Length];
			for(int j=0;j<TournamentManager.instance.allTournamentsConfig[i].teamsName.Length;j++){
				tempTournament.tournamentTeamNames[j]=TournamentManager.instance.allTournamentsConfig[i].teamsName[j];
			}
			// Teams are resolved from their short names. The list is cleared first because the
			// same item component can be initialized again.
			tempTournament.tournamentTeams.Clear();
			foreach(string str in tempTournament.tournamentTeamNames){
				tempTournament.tournamentTeams.Add(AllTeamData.atd.getTeamFromShortName(str));
			}
			newItem [i].name = tempTournament.name;
			tempTournaments.Add (tempTournament);
			// Runs after the item joins tempTournaments so that unlockNextTournament, called
			// inside, can see it.
			loadSavedTournament (tempTournament,i);
		}
	}
	
	/// <summary>
	/// Saved state is used only when its stored name and type both match the item. On a mismatch
	/// the configured values stay and no screen opens, but unlocking and the refresh still run.
	/// </summary>
	void loadSavedTournament(Tournament t,int index)
	{
		if (PlayerPrefs.HasKey("tempTour_"+t.name)) {
			CurrentTournamentConfig _ctf=JsonUtility.FromJson<CurrentTournamentConfig>(PlayerPrefs.GetString("tempTour_"+t.name));
			if(t.name==_ctf.name && t.type==_ctf.type){
				t.description=_ctf.description;
				t.difficulty=_ctf.difficulty;
				t.imageName=_ctf.imageName;
				t.isTournamentActive=_ctf.isTournamentActive;
				t.isTournamentWon=_ctf.isTournamentWon;
				t.lockedUnlockedStatus=_ctf.lockedUnlockedStatus;
				t.matchesCount=_ctf.matchesCount;
				t.overLimit=_ctf.overLimit;
				t.oversInMatch=_ctf.oversInMatch;
				t.tournamentMatches=_ctf.tournamentMatches;
				t.tournamentTeamNames=_ctf.tournamentTeamNames;
				t.tournamentTeams.Clear();
				// Saved teams are looked up again by short name, so the list holds what
				// getTeamFromShortName returns rather than the deserialized Team objects.
				foreach(Team _t in _ctf.tournamentTeams){
					t.tournamentTeams.Add(AllTeamData.atd.getTeamFromShortName(_t.teamName));
				}
				t.userTeam=AllTeamData.atd.getTeamFromShortName(_ctf.userTeam.teamName);
				// Marks the tournament won when the last match is completed; the outer check only
				// adds that some match is completed. Example: with 3 matches, all done or only the
				// third done both give true.
				for(int i=0;i<t.tournamentMatches.Count;i++){
					if(t.tournamentMatches[i].isMatchCompleted){
						if(t.tournamentMatches[t.tournamentMatches.Count-1].isMatchCompleted)
						{
							t.isTournamentWon=true;
						}
					}
				}
				// Only the tournament named by LastPLayedTournament (read with " " as the default)
				// that is still active resumes. Every other saved tournament opens team selection.
				if(PlayerPrefs.GetString("LastPLayedTournament"," ")==t.name && t.isTournamentActive){
					loadSavedCurrentTournamentConfig(t);
				}
				else{
					t.OpenTeamSelectionScreen();
				}
			}
		} else {
			// With nothing saved, only the first tournament in single player mode opens team
			// selection on its own.
			if (index == 0 && Match.mmd.isSinglePlayerMode) {
				t.OpenTeamSelectionScreen();
			}
		}
		// Runs after the saved values are applied, so a lockedUnlockedStatus restored from the
		// save cannot undo an unlock earned by the tournament before it.
		unlockNextTournament ();
		t.refreshUI ();
	}
	
	/// <summary>
	/// Copies every field of the resumed tournament into the manager's current config. Match
	/// selection opens only when that tournament is not won.
	/// </summary>
	void loadSavedCurrentTournamentConfig(Tournament t){
		
		TournamentManager.instance.currentTournamentConfig.type=t.type;
		TournamentManager.instance.currentTournamentConfig.name=t.name;
		TournamentManager.instance.currentTournamentConfig.description=t.description;
		TournamentManager.instance.currentTournamentConfig.difficulty=t.difficulty;
		TournamentManager.instance.currentTournamentConfig.imageName=t.imageName;
		TournamentManager.instance.currentTournamentConfig.isTournamentActive=t.isTournamentActive;
		TournamentManager.instance.currentTournamentConfig.isTournamentWon=t.isTournamentWon;
		TournamentManager.instance.currentTournamentConfig.lockedUnlockedStatus=t.lockedUnlockedStatus;
		TournamentManager.instance.currentTournamentConfig.matchesCount=t.matchesCount;
		TournamentManager.instance.currentTournamentConfig.overLimit=t.overLimit;
		TournamentManager.instance.currentTournamentConfig.oversInMatch=t.oversInMatch;
		TournamentManager.instance.currentTournamentConfig.tournamentMatches=t.tournamentMatches;
		TournamentManager.instance.currentTournamentConfig.tournamentTeamNames=t.tournamentTeamNames;
		TournamentManager.instance.currentTournamentConfig.tournamentTeams.Clear();
		TournamentManager.instance.currentTournamentConfig.tournamentTeams=t.tournamentTeams;
		TournamentManager.instance.currentTournamentConfig.userTeam=t.userTeam; 
		if(TournamentManager.instance.currentTournamentConfig.isTournamentWon){
		}
		else{
			loadTMatchSelectionScreenFromSavedConfig();
		}
	}
	
	/// <summary>
	/// Sets hasSavedData first. It then removes the user's team, matched by teamName, so only
	/// opponents remain when the list builds matchesCount entries.
	/// </summary>
	public void loadTMatchSelectionScreenFromSavedConfig(){
		matchSelectScreen.SetActive(true);
		TournamentMatchSelectionScrollView.instance.hasSavedData=true;
		foreach (Team t in TournamentManager.instance.currentTournamentConfig.tournamentTeams) {
			if(TournamentManager.instance.currentTournamentConfig.userTeam.teamName==t.teamName){
				TournamentManager.instance.currentTournamentConfig.tournamentTeams.Remove(t);
				// Stops right after Remove, so the foreach never continues over the changed list.
				break;
			}
		}
		TournamentMatchSelectionScrollView.instance.InitializeList(TournamentManager.instance.currentTournamentConfig.matchesCount);
	}

	/// <summary>
	/// Unlocks index i+1 for each won tournament i; the last one has no successor. Example: of 4
	/// tournaments, winning 0 and 2 unlocks 1 and 3. It never locks anything.
	/// </summary>
	void unlockNextTournament(){
		for(int i=0;i<instance.tempTournaments.Count;i++){
			if(instance.tempTournaments[i].isTournamentWon&&i<instance.tempTournaments.Count-1){
				instance.tempTournaments[i+1].lockedUnlockedStatus=true;
			}
		}
	}

	//close tournament in the Tournament screen
	public void closeTSScreen(){
		// Hides team selection. In single player mode it also leaves tournament mode, then it
		// plays the click sound when sound is on.
		instance.tournamentTeamSelectionScreen.SetActive (false);
		if (Match.mmd.isSinglePlayerMode) {
			LoadGameMenu.instance.BackFromTournamentMode();
		}
		if (Prefences.p.IsSoundActive ())
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();

	}
	//close match selection screen in the Tournament screen
	public void closeTMSScreen(){

		// hasSavedData means this screen was reached by resuming a save, so closing clears the
		// flag and leaves tournament mode. Otherwise it returns to team selection.
		if (TournamentMatchSelectionScrollView.instance.hasSavedData) {
			TournamentMatchSelectionScrollView.instance.hasSavedData=false;
			LoadGameMenu.instance.BackFromTournamentMode();
		}
		else{
		// next() removed the user's team from this list, so the list is rebuilt from UITeams, the
		// full list captured when team selection started.
		TournamentManager.instance.currentTournamentConfig.tournamentTeams.Clear ();
		foreach (Team t in TournamentTeamSelectionScreen.instance.UITeams) {
			TournamentManager.instance.currentTournamentConfig.tournamentTeams.Add(t);
		}
		TournamentTeamSelectionScreen.instance.showPlayer ();
		TournamentMatchSelectionScrollView.instance.ClearOldElement ();
		// Resets the match list content to 650 by 400 before it is built again.
		TournamentMatchSelectionScrollView.instance.scrollContent.sizeDelta = new Vector2 (650, 400);
		TournamentTeamSelectionScreen.instance.sScrollV.tempAdjustments();
		}
		TournamentMatchSelectionScrollView.instance.ClearOldElement ();
		matchSelectScreen.SetActive (false);
		if (Prefences.p.IsSoundActive ())
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
	}

	public void NextScrollElement(){
		// Steps the snap scroller by 250; previousScrollElement passes the same step with the
		// opposite sign.
		ssv.nextElement(-250);
	}
	public void previousScrollElement(){
		ssv.previousElement(+250);
	}
}
