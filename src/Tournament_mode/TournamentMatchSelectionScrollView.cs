/*
 * Builds the horizontal row of tournament match cards from the current tournament config held by
 * TournamentManager, restoring each card's state from saved match data or starting afresh.
 * InitializeList(int) clears the grid, creates cards through InitializeNewItem(string, int), then
 * sizes the scroll content to fit them. Indices below matchesCount become opponent cards, skipping
 * the user's own team, and any index at or past it becomes a winning card. When hasSavedData is
 * false, the config's match list is emptied first and refilled as cards are built, so the flag
 * must be set before the call. The reset and close handlers tear the screen down and return to the
 * menu through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TournamentMatchSelectionScrollView : MonoBehaviour
{
	//List Data
	public static TournamentMatchSelectionScrollView instance;
	public int noOfItems;
	public GameObject item;
	public GameObject winningCard;
	public GridLayoutGroup gridLayout;
	public RectTransform scrollContent;
	public ScrollRect scrollRect;
	/// <summary>
	/// Chooses whether card flags are copied from config.tournamentMatches (true) or reset and
	/// rebuilt (false); closeTMSScreen puts it back to false.
	/// </summary>
	public bool hasSavedData;
	public Text screenTitle;

	private Vector2 scrollStartSize;
	/// <summary>
	/// Scratch reference reused for each card while InitializeNewItem runs; it holds nothing
	/// meaningful between calls.
	/// </summary>
	private TournamentMatch tempMatchView;
	private Image tempTeamImage;

	void OnEnable ()
	{

	}
	void Awake(){
		instance = this;
		// Reads TournamentManager.instance, so that manager must already exist when this component
		// wakes, or this throws.
		screenTitle.text = TournamentManager.instance.currentTournamentConfig.name;
	}

	public void ClearOldElement ()
	{
		// Unity's Destroy is deferred to the end of the frame, so childCount stays fixed during
		// the loop and every child index is visited.
		for (int i = 0; i < gridLayout.transform.childCount; i++) {
			Destroy (gridLayout.transform.GetChild (i).gameObject);
		}
	}

	public void SetContentHeight ()
	{
		// Despite the name, this is a width: children × cellSize.x + gaps × spacing.x + 20
		// padding. For example, 5 children with a 300 cell and 20 spacing give 1500 + 80 + 20 =
		// 1600, which is stored as sizeDelta.x.
		float height = gridLayout.transform.childCount * gridLayout.cellSize.x + (gridLayout.transform.childCount - 1) * gridLayout.spacing.x+20;
		scrollContent.sizeDelta = new Vector2 (height, 0);
	}

	/// <summary>
	/// Placeholder variant that builds noOfItems cards numbered from 1 through the single-argument
	/// InitializeNewItem.
	/// </summary>
	void InitializeList ()
	{
		ClearOldElement ();
		for (int i = 0; i < noOfItems; i++) {
			InitializeNewItem ("" + (i + 1));
		}
		SetContentHeight ();
	}

	//Method with all the functionality
	public void InitializeList(int count){
		//to create new data if the stored data doesnot exists
		if (!hasSavedData) {
			// The list is emptied so addMatchInConfig can refill it in card order as the loop
			// runs.
			TournamentManager.instance.currentTournamentConfig.tournamentMatches.Clear ();
		}

		ClearOldElement ();
		// The extra slot lets the loop reach index count. For example, count 7 gives indices 0..7,
		// and with matchesCount 7, index 7 becomes the winning card.
		count++;
		for (int i = 0; i < count; i++) {
			InitializeNewItem ("" + (i + 1), i);
		}
		SetContentHeight ();
		screenTitle.text = TournamentManager.instance.currentTournamentConfig.name;
	}

	void InitializeNewItem (string name, int index)
	{
		// The index must also be valid for tournamentTeams and, with saved data, for
		// tournamentMatches.
		if (index < TournamentManager.instance.currentTournamentConfig.matchesCount) {
			GameObject temp = Instantiate (item);
			// The team name is used briefly so it can be compared with the user's team and matched
			// in the flag lookup below; it is renamed to "Match N" later.
			temp.name = TournamentManager.instance.currentTournamentConfig.tournamentTeams [index].teamName;
			if (temp.name == TournamentManager.instance.currentTournamentConfig.userTeam.teamName) {
				// The user's own team gets no card: the clone is never parented. Because Destroy
				// is deferred, the lines below still run on it.
				Destroy (temp);
			} else {
				// Assigning transform.parent keeps the world transform, which is why scale and z
				// are reset afterwards.
				temp.transform.parent = gridLayout.transform;
				temp.transform.localScale = Vector3.one;
				temp.SetActive (true);
			}
			tempMatchView = temp.GetComponent<TournamentMatch> ();
			tempMatchView.index = index;
			if (hasSavedData) {
				tempMatchView.isMatchActive = TournamentManager.instance.currentTournamentConfig.tournamentMatches [index].isMatchActive;
				tempMatchView.isMatchCompleted = TournamentManager.instance.currentTournamentConfig.tournamentMatches [index].isMatchCompleted;
				tempMatchView.isMatchUnlocked = TournamentManager.instance.currentTournamentConfig.tournamentMatches [index].isMatchUnlocked;
				tempMatchView.momPLayerName = TournamentManager.instance.currentTournamentConfig.tournamentMatches [index].momPLayerName;
				tempMatchView.momPoints = TournamentManager.instance.currentTournamentConfig.tournamentMatches [index].momPoints;
			} else {
				// On a fresh start, only the first match is unlocked.
				if (index == 0) {
					tempMatchView.isMatchUnlocked = true;
				} else {
					tempMatchView.isMatchActive = false;
					tempMatchView.isMatchCompleted = false;
					tempMatchView.isMatchUnlocked = false;
				}
			}
			tempMatchView.userTeamImage.sprite = TournamentManager.instance.currentTournamentConfig.userTeam.flag;
			tempMatchView.userTeamText.text = TournamentManager.instance.currentTournamentConfig.userTeam.fullName.ToUpper ();
			// Finds the opponent by name; if names repeat, the last match wins.
			foreach (Team t in TournamentManager.instance.currentTournamentConfig.tournamentTeams) {
				if (t.teamName == temp.name) {
					tempMatchView.matchTeamImage.sprite = t.flag;
					tempMatchView.matchTeamText.text = t.fullName.ToUpper ();
				}
			}

			//first the tournament config matchLIST is cleared so that it can be created newly; so add only not existing ones
			if (temp.name != TournamentManager.instance.currentTournamentConfig.userTeam.teamName && !hasSavedData) {
				TournamentManager.instance.addMatchInConfig (tempMatchView);
			}
			// refreshUI shows this name as the card title.
			temp.name = "Match " + (index + 1);
			temp.transform.localPosition = new Vector3 (temp.transform.localPosition.x, temp.transform.localPosition.y, 0);
		} else {
			//Add Winning Card
			GameObject winningCardObject = Instantiate (winningCard);
			winningCardObject.transform.parent = gridLayout.transform;
			winningCardObject.transform.localScale = Vector3.one;
			winningCardObject.SetActive (true);
			tempMatchView = winningCardObject.GetComponent<TournamentMatch> ();
			tempMatchView.index = index;
			if (hasSavedData) {
				// The winning card unlocks and shows as completed only when the match before it
				// (index - 1) is stored as completed, so index must be at least 1.
				if (TournamentManager.instance.currentTournamentConfig.tournamentMatches [index - 1].isMatchCompleted) {
					tempMatchView.isMatchUnlocked = true;
					tempMatchView.isMatchCompleted = true;
				} else {
					tempMatchView.isMatchActive = false;
					tempMatchView.isMatchCompleted = false;
					tempMatchView.isMatchUnlocked = false;
				}
			} else {
				tempMatchView.isMatchActive = false;
				tempMatchView.isMatchCompleted = false;
				tempMatchView.isMatchUnlocked = false;
			}

			tempMatchView.vsImage.sprite = Resources.Load<Sprite> ("Tournament/" + TournamentManager.instance.currentTournamentConfig.imageName);

			//sending blank name
			winningCardObject.name = "";
			winningCardObject.transform.localPosition = new Vector3 (winningCardObject.transform.localPosition.x, winningCardObject.transform.localPosition.y, 0);

		}
	}

	//testing button to save the current config data
	public void saveConfigTestingButton ()
	{
		TournamentManager.instance.saveCurrentTournamentConfig ();
	}

	/// <summary>
	/// The button sound plays as soon as the dialog opens, before the player chooses.
	/// </summary>
	public void resetTournamentConfig(){
		ModalPanel.Instance().Choice("Do you really want to reset the tournament data?", resetChoiceYes, resetChoiceNo, "YES", "NO");
		if(Prefences.p.IsSoundActive()){
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
		}
    }

    /// <summary>
    /// Resets the config before comparing names. If this tournament was the last one selected, its
    /// in-progress save entry and the version and info keys are deleted, so that match can no
    /// longer be resumed.
    /// </summary>
    public void resetChoiceYes(){
		TournamentManager.instance.resetCurrentTournamentConfig ();
		if (TournamentManager.instance.currentTournamentConfig.name== TournamentManager.instance.getLastSelectedTournamentName()) {
			string pID = SaveMode.TournamentMatchUniqueKey;
			if (RSManager.ContainsKey (pID)) {	
				RSManager.Remove (pID);
				PlayerPrefs.DeleteKey (pID + "_versionnumber");
				string PREF_INFO = pID + "_info";
				PlayerPrefs.DeleteKey (PREF_INFO);
			}
		}
		// When the team selection screen exists, it closes both screens; otherwise only this one
		// closes.
		if (TournamentTeamSelectionScreen.instance != null) {
			TournamentTeamSelectionScreen.instance.closeTMSScreen ();
			TournamentTeamSelectionScreen.instance.closeTSScreen ();
		} else {
			closeTMSScreen ();
		}
		SnapScrolling.instance.ClearOldElement ();
		LoadGameMenu.instance.TournamentModeButtonAuto();
    }

    public void resetChoiceNo(){
		
	}

	public void closeTMSScreen(){
		if (instance.hasSavedData) {
			instance.hasSavedData = false;
		}
		instance.ClearOldElement ();
		TournamentScrollView.instance.matchSelectScreen.SetActive (false);
		LoadGameMenu.instance.BackFromTournamentMode();
	}

	void InitializeNewItem (string name)
	{
		GameObject temp = Instantiate (item);
		temp.name = name;
		temp.transform.parent = gridLayout.transform;
		temp.transform.localScale = Vector3.one;
		temp.SetActive (true);
	}

	public void scrollLeft ()
	{
		// Shifts the content by a fixed 200 units; scrollRight moves it the opposite way by the
		// same amount.
		scrollContent.localPosition = new Vector3 (scrollContent.localPosition.x - 200, scrollContent.localPosition.y, scrollContent.localPosition.z);
	}

	public void scrollRight ()
	{
		scrollContent.localPosition = new Vector3 (scrollContent.localPosition.x + 200, scrollContent.localPosition.y, scrollContent.localPosition.z);
	}

	IEnumerator MoveTowardsTarget (float time, float from, float target)
	{
		float t = 0f;
		// For example, time 0.2 gives a rate of 5, so t reaches 1 in about 0.2 seconds. Mathf.Lerp
		// clamps t, so any overshoot lands exactly on target.
		var rate = 1f / time;
		while (t < 1f) {
			t += rate * Time.deltaTime;
			scrollRect.horizontalNormalizedPosition = Mathf.Lerp (from, target, t);
			yield return 0;
		}
	}

	public void AddNewElement ()
	{
		// The new item is numbered childCount + 1, and the view then animates back to the start
		// position (0).
		InitializeNewItem ("" + (gridLayout.transform.childCount + 1));
		SetContentHeight ();
		StartCoroutine (MoveTowardsTarget (0.2f, scrollRect.horizontalNormalizedPosition, 0));       
	}
}
