/*
 * Shows the batting scorecard for an innings' batting team. show picks the two-panel test layout
 * or the single-innings layout, fills the panels, sets the flag and multiplayer tint, and scrolls
 * test cards to the relevant innings. The scroll helper's drag-end callback rewrites the innings,
 * day and session header. nextButton closes the card and notifies whichever cut scene or pause
 * menu opened it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using GreedyGame.Runtime;

public class BattingScorecard : MonoBehaviour {

	public Animator animator;
	public SwipeDetector swipeDetector;
	public Text inningsStatus;

	public Image countryImage;
	public Image countryImageBg;
	public Text countryName;

	public GameObject dots;

	public bool isVisible;

	public static BattingScorecard basc;

	//test match
	public GameObject testPanelGO;
	public GameObject odiPanelGO;

	public BattingScoreCardInningData inning1Panel;
	public BattingScoreCardInningData inning2Panel;
	public BattingScoreCardInningData odiPanel;
	public ScrollAutoAdjust sAA;

	CutScene cs;
	PauseMenu pm;
	bool deactivating;
	Team t;
	/// <summary>
	/// Listeners are cleared before onDragEnd is added, so repeated Awake calls don't stack it; the
	/// card then starts hidden.
	/// </summary>
	public void Awake(){
		basc = this;
		sAA.enabled = false;
		sAA.onDragEndCallback.RemoveAllListeners ();
		sAA.onDragEndCallback.AddListener (onDragEnd);
		inningsStatus.text = " ";
		animator.gameObject.SetActive (false);
	}


	public void show(Innings inning, CutScene cs, PauseMenu pm){
		this.cs = cs;
		this.pm = pm;
		t = inning.battingTeam;
		animator.gameObject.SetActive (true);

		//if test match
		if(Match.mmd.gameMode.mode == Mode.TEST){
			testPanelGO.SetActive (true);
			odiPanelGO.SetActive (false);
			// The second test panel is filled only once the team has a second batting innings;
			// otherwise it keeps whatever it last showed.
			if (t.battingInnings2 == null) {
				inning1Panel.show (t.battingInnings1, t);
			} else {
				inning1Panel.show (t.battingInnings1, t);
				inning2Panel.show (t.battingInnings2,t);
			}
			dots.SetActive (true);
			sAA.enabled = true;
		} else {
			sAA.enabled = false;
			inningsStatus.text =string.Empty;
			odiPanelGO.SetActive (true);
			odiPanel.show (inning, t);
			dots.SetActive (false);
			testPanelGO.SetActive (false);
		}

		isVisible = true;
		// Runs a full garbage collection one frame after the card is built.
		Timing.RunCoroutine (_collectGC());

		countryName.text = inning.battingTeam.teamName.ToUpper();
		countryImage.sprite = inning.battingTeam.flag;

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

		// Page 0 holds innings 1, so the scroll goes back while the team's first innings is the
		// match's current one, and forward otherwise.
		if(Match.mmd.gameMode.mode == Mode.TEST){
			if (inning.battingTeam.battingInnings1 == Match.mmd.currentInnings) {
				sAA.previous ();
			} else {
				sAA.next ();
			}
		}

		if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 && !PauseMenu.pm.pausePanel.activeSelf) {

		}
	}

	/// <summary>
	/// Called when a drag settles: page 0 labels the header innings 1 and any other page innings 2,
	/// followed by the current day and session.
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
		yield return Timing.WaitForSeconds (1f);
		animator.gameObject.SetActive (false);
		deactivating = false;
	}

	/// <summary>
	/// pm is cleared after returnFromSubScreen, so a second press only hides the card; cs is kept
	/// and gets flagged again on later presses.
	/// </summary>
	public void nextButton(){
		SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
		if (cs != null) {
			cs.cutSceneEnded = true;
		}
		if (pm != null) {
			pm.returnFromSubScreen ();
			pm = null;
		}
		hide ();
	}
}
