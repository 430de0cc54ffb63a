/*
 * Drives the team selection screen for the chosen tournament. Start copies the config's teams into
 * UITeams and picks the user's team; generateView then builds the overs row, the difficulty row
 * and the vertical team list. Button callbacks write straight into TournamentManager's current
 * config (userTeam, oversInMatch, difficulty) and refresh the active Tournament. next removes the
 * user's team from the config list and opens match selection; closeTMSScreen puts it back or, for
 * a resumed save, leaves tournament mode. In single player mode the first team is forced and list
 * clicks are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TournamentTeamSelectionScreen : MonoBehaviour {

	public static TournamentTeamSelectionScreen instance;

	public GameObject matchSelectScreen;
	public Text teamName;

	public HorizontalButtonsLayout overLayout;
	public HorizontalButtonsLayout difficultyLayout;
	
	private int difficulty;
	private int overIndex;
	private int imageIndex;
	/// <summary>
	/// Snapshot of the config's team list taken in Start. List items and selections index into it,
	/// so it must stay aligned with the scroll items.
	/// </summary>
	public List<Team> UITeams= new List<Team>();
	/// <summary>
	/// Starts at 50, above the item count, so onItemHighlighted turns item 0 black until a real
	/// selection lowers it.
	/// </summary>
	int selectedID=50;
	public SnappScrollingVertical sScrollV;
		public Image teamImage;
	public  Sprite spriteOff;
	public Font selectedFont;
	public Font normalFont;
	/// <summary>
	/// Filled only in Start(). Start(int) and selectDifficultyFunction index into it, so Start()
	/// must run first.
	/// </summary>
	string[] diffModes;
	public GameObject[] teamItems;
	bool runOnlyOnce;
	
	// Use this for initialization
	void Awake () {

		instance = this;
	}
	/// <summary>
	/// Unity start hook. UITeams keeps the full team list even after next() removes the user's team
	/// from the config.
	/// </summary>
	public void Start(){
	
		UITeams.Clear ();
		foreach (Team t in TournamentManager.instance.currentTournamentConfig.tournamentTeams) {
			UITeams.Add(t);
		}
		
		// Keeps an earlier pick only when imageIndex is non-zero and the remembered short name is
		// still in the list; otherwise the first team becomes the user's team. On the first run
		// imageIndex is 0, so team 0 is chosen.
		if (imageIndex != 0 && TournamentManager.instance.currentTournamentConfig.tournamentTeams.Contains (AllTeamData.atd.getTeamFromShortName (TournamentManager.instance.tempUserTeamName))) {
			imageIndex = TournamentManager.instance.currentTournamentConfig.tournamentTeams.IndexOf (AllTeamData.atd.getTeamFromShortName (TournamentManager.instance.tempUserTeamName));
			}else{
			imageIndex =0;
		}
		matchSelectScreen.SetActive (false);
		diffModes = new string[]{"EASY","MEDIUM","HARD"};
		TournamentManager.instance.currentTournamentConfig.difficulty=diffModes[difficulty];
		// overIndex and difficulty are never assigned in this class, so these start at
		// overLimit[0] and "EASY".
		TournamentManager.instance.currentTournamentConfig.oversInMatch=TournamentManager.instance.currentTournamentConfig.overLimit[overIndex];
		teamImage.sprite = TournamentManager.instance.currentTournamentConfig.tournamentTeams [imageIndex].flag;
		teamName.text= TournamentManager.instance.currentTournamentConfig.tournamentTeams [imageIndex].fullName;
		TournamentManager.instance.currentTournamentConfig.userTeam=TournamentManager.instance.currentTournamentConfig.tournamentTeams [imageIndex];
		showPlayer ();
		TournamentManager.instance.tempUserTeamName = TournamentManager.instance.currentTournamentConfig.userTeam.teamName;
		generateView ();
	}
	
	/// <summary>
	/// Same setup with an explicit team index i, except that UITeams is not refreshed. i must be a
	/// valid index into the config's team list.
	/// </summary>
	public void Start(int i){
		
		imageIndex = i;
		matchSelectScreen.SetActive (false);
		TournamentManager.instance.currentTournamentConfig.difficulty=diffModes[difficulty];
		TournamentManager.instance.currentTournamentConfig.oversInMatch=TournamentManager.instance.currentTournamentConfig.overLimit [overIndex];
		teamImage.sprite = TournamentManager.instance.currentTournamentConfig.tournamentTeams [imageIndex].flag;
		teamName.text= TournamentManager.instance.currentTournamentConfig.tournamentTeams [imageIndex].fullName;
		TournamentManager.instance.currentTournamentConfig.userTeam=TournamentManager.instance.currentTournamentConfig.tournamentTeams [imageIndex];
		showPlayer ();
		TournamentManager.instance.tempUserTeamName = TournamentManager.instance.currentTournamentConfig.userTeam.teamName;
		generateView ();
	}
	public void showPlayer(){

	}
	void singlePlayerSelectedTeam(int index){
		TournamentManager.instance.currentTournamentConfig.userTeam = UITeams [index];
		TournamentManager.instance.tempUserTeamName = UITeams [index].teamName;
		teamImage.sprite = UITeams [index].flag;
	}
	/// <summary>
	/// ButtonClick(0) puts each row on its first entry. The team list gets one item per config
	/// team, and its items are labelled from UITeams.
	/// </summary>
	public void generateView() {
		overLayout.setLayout (TournamentManager.instance.currentTournamentConfig.overLimit.Length, new UnityEngine.Events.UnityAction<int>(selectOversFunction));
		for (int i = 0; i < overLayout.childCount; i++) {
			overLayout.setText (i, TournamentManager.instance.currentTournamentConfig.overLimit [i].ToString ());
		}
		overLayout.ButtonClick (0);

		difficultyLayout.setLayout (diffModes.Length, new UnityEngine.Events.UnityAction<int>(selectDifficultyFunction));
		for (int i = 0; i < difficultyLayout.childCount; i++) {
			difficultyLayout.setText (i, diffModes [i].ToString ());
		}
		difficultyLayout.ButtonClick (0);

		// In single player mode the user's team is fixed to UITeams[0].
		if (Match.mmd.isSinglePlayerMode) {
			singlePlayerSelectedTeam(0);
		}
		sScrollV.ClearOldElement();
		sScrollV.generateView (TournamentManager.instance.currentTournamentConfig.tournamentTeams.Count, new UnityEngine.Events.UnityAction<int>(onItemSelection), new UnityEngine.Events.UnityAction<int>(onItemHighlighted));
		setTeamsItem(sScrollV.getScrollItems());
		sScrollV.selectedIDCallback ();
		sScrollV.tempAdjustments ();
	}

	/// <summary>
	/// Labels item i with UITeams[i] in upper case, so UITeams needs at least as many entries as
	/// there are items.
	/// </summary>
	void setTeamsItem(GameObject[] newItem){
		teamItems = null;
		teamItems = new GameObject[newItem.Length];
		teamItems = newItem;
		for (int i = 0; i < newItem.Length; i++) {
			newItem [i].SetActive (true);
			newItem [i].GetComponentInChildren<Text> ().text = UITeams [i].fullName.ToUpper ();
		}
	}

	/// <summary>
	/// Ignored in single player mode. Otherwise it records the pick and stores selectedID, then
	/// plays the click sound and redraws the highlight.
	/// </summary>
	void onItemSelection(int index) {
		if (!Match.mmd.isSinglePlayerMode) {
			TournamentManager.instance.currentTournamentConfig.userTeam = UITeams [index];
			TournamentManager.instance.tempUserTeamName = UITeams [index].teamName;
			selectedID = index;
			if (Prefences.p.IsSoundActive ())
				LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
			onItemHighlighted (index);
		}
	}
	
	void onItemHighlighted(int index)
	{	if (!Match.mmd.isSinglePlayerMode) {
			teamImage.sprite = UITeams [index].flag;
			// Every name turns gray first, so only one stays black.
			for (int i = 0; i < teamItems.Length; i++) {
				teamItems [i].transform.Find ("TeamName").GetComponent<Text> ().color = Color.gray;
			}
			// Example: with 8 items and selectedID still 50, highlighting item 3 turns item 0
			// black instead. Once selectedID is below 8, the highlighted index is used.
			if (selectedID < teamItems.Length)
				teamItems [index].transform.Find ("TeamName").GetComponent<Text> ().color = new Color (0, 0, 0);
			else
				teamItems [0].transform.Find ("TeamName").GetComponent<Text> ().color = new Color (0, 0, 0);
		}
	}

	/// <summary>
	/// index is a button position, matching the overLimit entry whose text generateView put on that
	/// button.
	/// </summary>
	void selectOversFunction(int index) {
		TournamentManager.instance.currentTournamentConfig.oversInMatch = TournamentManager.instance.currentTournamentConfig.overLimit [index];
		if (Tournament.instance.isTournamentActive)
			Tournament.instance.refresh ();
		if (Prefences.p.IsSoundActive ())
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
	}

	void selectDifficultyFunction(int index) {
		TournamentManager.instance.currentTournamentConfig.difficulty = diffModes [index];
		if (Tournament.instance.isTournamentActive)
			Tournament.instance.refresh ();
		if (Prefences.p.IsSoundActive ())
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
	}
	public void closeTSScreen(){
		TournamentScrollView.instance.tournamentTeamSelectionScreen.SetActive (false);
	}
	/// <summary>
	/// Removes the user's team by teamName so that the config list holds only opponents when match
	/// selection builds matchesCount entries. closeTMSScreen adds it back.
	/// </summary>
	public void next(){
		matchSelectScreen.SetActive (true);
		foreach (Team t in TournamentManager.instance.currentTournamentConfig.tournamentTeams) {
			if(TournamentManager.instance.currentTournamentConfig.userTeam.teamName==t.teamName){
				TournamentManager.instance.currentTournamentConfig.tournamentTeams.Remove(t);
				break;
			}
		}
		TournamentMatchSelectionScrollView.instance.InitializeList (TournamentManager.instance.currentTournamentConfig.matchesCount);
		if (Prefences.p.IsSoundActive ())
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
	}
	public void closeTMSScreen(){
		if (TournamentMatchSelectionScrollView.instance.hasSavedData) {
			TournamentMatchSelectionScrollView.instance.hasSavedData=false;//because if the next match is win and then again match screen will be loaded
			closeTSScreen();
			// A won tournament stays in tournament mode; otherwise the screen returns to the menu.
			if(!TournamentManager.instance.currentTournamentConfig.isTournamentWon)
			{
				LoadGameMenu.instance.BackFromTournamentMode();
			}
		}
		else{
		// Undoes next(): the user's team goes back at the end of the list, not at its former
		// position.
		TournamentManager.instance.currentTournamentConfig.tournamentTeams.Add (TournamentManager.instance.currentTournamentConfig.userTeam);
		showPlayer ();
		}
		TournamentMatchSelectionScrollView.instance.ClearOldElement ();
		matchSelectScreen.SetActive (false);
		if (Prefences.p.IsSoundActive ())
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
	}
	public void scrollUpBtn(){
		sScrollV.scrollUpBtn ();
	}
	public void scrollDownBtn(){
		sScrollV.scrollDownBtn ();
	}

	public void loadNextOverLimit(){
	}

	public void loadNextDifficulty(){
	}

	public void loadNextTeam(){

	}

	public void loadPreviousTeam(){

	}
}
