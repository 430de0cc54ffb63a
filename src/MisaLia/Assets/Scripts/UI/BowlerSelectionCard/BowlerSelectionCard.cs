/*
 * Drives the bowler-selection panel. Awake clones one template row into eleven, and show fills
 * them from the bowling team's ordered bowler stats and preselects the current bowler.
 * playerButtonPressed checks and highlights a tapped row, and nextButton hands the chosen player
 * to the bowling team and hides the panel. Rows send taps back through the static bosc reference,
 * so Awake must run before any row is pressed. The chosen row, the innings and the cut scene stay
 * in fields until the next show.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BowlerSelectionCard : MonoBehaviour {

	public BowlerSelectionCardItem[] playerSCItem;
	public Animator animator;

	public Image countryImage;
	public Image countryImageBg;
	public Text countryName;
	public Text overs;
	public Text totalRuns;
	public Text instructions;

    public GameObject oversLeftTextGO;
    public GameObject nextButtonGO;
	bool deactivating;

	public static BowlerSelectionCard bosc;

	BowlerSelectionCardItem pressedItem;
	CutScene cs;
	Innings shownInInning;
	/// <summary>
	/// Requires playerSCItem to have at least eleven slots with slot 0 assigned. Slots 1 to 10
	/// become clones of slot 0, each placed 25 units below the previous one, so row 10 sits 250
	/// units under row 0.
	/// </summary>
	public void Awake(){
		bosc = this;
		Transform parentOfFirstPlayerSCItem = playerSCItem[0].transform.parent;
		Transform firstPlayerSCItem = playerSCItem[0].transform;
		parentOfFirstPlayerSCItem.hierarchyCapacity = 120;
		for (int i = 1; i < 11; i++) {
			playerSCItem [i] = (Instantiate (firstPlayerSCItem, parentOfFirstPlayerSCItem)).GetComponent<BowlerSelectionCardItem> ();
			playerSCItem [i].rectTransform = playerSCItem [i].GetComponent<RectTransform> ();
			playerSCItem [i].rectTransform.anchoredPosition = playerSCItem [i - 1].rectTransform.anchoredPosition -new Vector2 (0f, 25f);
		}
		animator.gameObject.SetActive (false);
	}

	public void show(Innings inning, CutScene cs){
		this.cs = cs;
		shownInInning = inning;
		Team t = inning.bowlingTeam;
		pressedItem = null;
		animator.gameObject.SetActive (true);
		int i = 0;
		Player[] p = t.getOrderedBowlerStats ();
		// Each row is first reset to unselected, and rows past the bowler count are blanked. The
		// current bowler's row is selected through playerButtonPressed, so its checks can still
		// reject it, for example when that bowler has reached the over limit.
		foreach (BowlerSelectionCardItem bsci in playerSCItem) {
			bsci.unSelectVisually ();
			if (i < p.Length) {
				bsci.setData (p[i]);
				if (t.currentBowler != null && p[i] == t.currentBowler) {
					playerButtonPressed (bsci);
				}
			} else {
				bsci.setData (string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
			}
			i++;
		}

        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            oversLeftTextGO.SetActive(false);
        }
        else
        {
            oversLeftTextGO.SetActive(true);
        }
		
		countryName.text = inning.bowlingTeam.teamName.ToUpper();
		countryImage.sprite = inning.bowlingTeam.flag;

		if (Match.mmd.isMultiplayerMatch) {
			countryImageBg.enabled = true;
			if (Match.mmd.currentInnings.battingTeam == Match.mmd.yourTeam) {
				countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
			} else {
				countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
			}
		} else {
			countryImageBg.color = Color.white;
			countryImageBg.enabled = false;
		}

		totalRuns.text = inning.overManager.totalRuns.ToString ();
		overs.text = inning.overManager.totalOvers() + ".0";

		instructions.text = "TAP TO SELECT BOWLER";
		nextButtonGO.SetActive (true);
		// During the first-time flow the choice is confirmed at once, which only takes effect if
		// the current bowler was preselected above.
		if (Prefences.p.IsFTUE) {
			nextButton ();
		}
	}

	public void hide(){
		animator.gameObject.SetActive (false);
	}

	IEnumerator deactivateInFewSeconds(){
		deactivating = true;
		yield return new WaitForSeconds (2f);
		animator.gameObject.SetActive (false);
		deactivating = false;
	}
	IEnumerator <float>_deactivateInFewSeconds(){
		deactivating = true;
		yield return MovementEffects.Timing.WaitForSeconds (2f);
		animator.gameObject.SetActive (false);
		deactivating = false;
	}

	public void nextButton(){
		SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
		if (pressedItem == null) {
			return;
		} else {
			if (cs != null) {
				cs.cutSceneEnded = true;
			}
			shownInInning.bowlingTeam.changeToNextBowler (shownInInning.overManager.currentOver, pressedItem.player);
			pressedItem.unSelectVisually ();
			hide ();
		}
	}

    public void playerButtonPressed(BowlerSelectionCardItem pressedItem){
		if (cs == null) {

		}

		// Rejects a bowler with no overs left: a limit of 10 with 10 bowled gives 0. A rejected
		// press keeps any earlier selection.
		if (Match.mmd.overLimitPerBowler - pressedItem.player.oversBowled <= 0) {
            instructions.text = "select some other bowler";
            return;
        }

        if(pressedItem.player.playerRole == "wicketkeeper4")
        {
            instructions.text = "select some other bowler";
            return;
        }

		// Any exception while reading the match's current bowler rejects the press silently,
		// leaving the instruction text unchanged.
		try {
			if (pressedItem.player == Match.mmd.currentInnings.bowlingTeam.currentBowler && Match.mmd.currentInnings.bowlingTeam.currentBowler.oversBowled != 0) {
				instructions.text = "select some other bowler";
				return;
			}
		}catch{
			return;
		}

        instructions.text = pressedItem.player.info.name + " SELECTED TO BOWL";

		// The parameter shadows the field, so this.pressedItem is the previous selection, which is
		// unhighlighted before the new row replaces it.
		if (this.pressedItem!=null) {
			this.pressedItem.unSelectVisually ();
		}
		this.pressedItem = pressedItem;
		this.pressedItem.selectVisually ();
        if (TutorialManager.IsFTUEActive)
        {
            nextButtonGO.SetActive(true);
        }
    }
}
