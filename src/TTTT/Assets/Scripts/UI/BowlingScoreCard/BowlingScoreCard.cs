/*
 * Shows the bowling scorecard for an innings' bowling team, mirroring the batting card. show
 * chooses the two-panel test layout or the single-innings layout, fills the panels from the team's
 * bowling innings, tints the header in multiplayer, and scrolls test cards toward the relevant
 * innings. Dragging the test panels rewrites the header through onDragEnd. nextButton releases the
 * cut scene and pause menu that opened the card before hiding it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using GreedyGame.Runtime;
using UnityEngine.UI;

public class BowlingScoreCard : MonoBehaviour {

	public Animator animator;
	public Text inningsStatus;
	public bool isVisible;
	public static BowlingScoreCard bosc;

	public UnityEngine.UI.Image countryImage;
	public UnityEngine.UI.Image countryImageBg;
	public UnityEngine.UI.Text countryName;
	public UnityEngine.GameObject dots;

	//test match
	public GameObject testPanelGO;
	public GameObject odiPanelGO;

	public BowlingScoreCardInningData inning1Panel;
	public BowlingScoreCardInningData inning2Panel;
	public BowlingScoreCardInningData odiPanel;
	public ScrollAutoAdjust sAA;

	CutScene cs;
	PauseMenu pm;
	bool deactivating;
	Team t;
	/// <summary>
	/// onDragEnd is added after the callback's listeners are cleared, so it isn't stacked; the card
	/// starts hidden with a blank header.
	/// </summary>
	public void Awake(){
		bosc = this;
		sAA.enabled = false;
		sAA.onDragEndCallback.RemoveAllListeners ();
		sAA.onDragEndCallback.AddListener (onDragEnd);
		animator.gameObject.SetActive (false);
		inningsStatus.text = " ";
	}
	public void show(Innings inning, CutScene cs, PauseMenu pm){
		this.cs = cs;
		this.pm = pm;
		t = inning.bowlingTeam;
		animator.gameObject.SetActive (true);

		//if test match
		if(Match.mmd.gameMode.mode == Mode.TEST){
			testPanelGO.SetActive (true);
			odiPanelGO.SetActive (false);
			inningsStatus.text = "INNINGS "+t.bowlingInnings1 + " - DAY "+DaySystem.getDayInt()+" / SESSION "+DaySystem.getSessionInt();
			inning1Panel.show (t.bowlingInnings1, t);
			inning2Panel.show (t.bowlingInnings2,t);
			dots.SetActive (true);
			sAA.enabled = true;
		} else {
			sAA.enabled = false;
			testPanelGO.SetActive (false);
			odiPanelGO.SetActive (true);
			inningsStatus.text =string.Empty;
			odiPanel.show (inning, t);
			dots.SetActive (false);
		}

		isVisible = true;
		countryName.text = inning.bowlingTeam.teamName.ToUpper();
		countryImage.sprite = inning.bowlingTeam.flag;

		// In multiplayer, the flag background uses your team's colour when your team is bowling in
		// the current innings and the opponent colour otherwise; in single-player it is hidden.
		if (Match.mmd.isMultiplayerMatch) {
			countryImageBg.enabled = true;
			if (Match.mmd.currentInnings.bowlingTeam == Match.mmd.yourTeam) {
				countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
			} else {
				countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
			}
		} else {
			countryImageBg.color = Color.white;
			countryImageBg.enabled = false;
		}
		// A full garbage collection runs one frame later, after the panels are built.
		Timing.RunCoroutine (_collectGC());

		if(Match.mmd.gameMode.mode == Mode.TEST){
			if (inning.battingTeam.bowlingInnings1 == Match.mmd.currentInnings) {
				sAA.previous ();
			} else {
				sAA.next ();
			}
		}

		if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 && !PauseMenu.pm.pausePanel.activeSelf) {

		}
	}

	/// <summary>
	/// Fired when the scroll helper settles: page 0 shows innings 1 and any other page innings 2,
	/// each with the current day and session.
	/// </summary>
	void onDragEnd(){
		if (sAA.onScreen == 0) {
			inningsStatus.text = "INNINGS 1 - DAY "+DaySystem.getDayInt()+" / SESSION "+DaySystem.getSessionInt();
		} else {
			inningsStatus.text = "INNINGS 2 - DAY "+DaySystem.getDayInt()+" / SESSION "+DaySystem.getSessionInt();
		}
	}

	IEnumerator <float>_collectGC(){
		yield return Timing.WaitForOneFrame;
		System.GC.Collect ();
	}

	/// <summary>
	/// Hiding also removes all GreedyGame float units.
	/// </summary>
	public void hide(){
		animator.gameObject.SetActive (false);
		isVisible = false;
		GreedyGameAgent.Instance.removeAllFloatUnits();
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

	/// <summary>
	/// Both cs and pm are cleared after being notified, so a repeated press only plays the sound
	/// and hides the card.
	/// </summary>
	public void nextButton(){
		SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
		if (cs != null) {
			cs.cutSceneEnded = true;
			cs = null;
		}
		if (pm != null) {
			pm.returnFromSubScreen ();
			pm = null;
		}
		hide ();
	}
}
