/*
 * Runs the pause-time autoplay offer screen. show freezes game time, fills in both teams' flags
 * and names, and hides the 10-over button unless more than 10 overs remain. Each autoplay button
 * opens a YES/NO modal. YES either starts a rewarded video or, when none is available, runs a
 * coroutine that shows an alert leading back to the pause menu. The callback_ methods set the
 * match's simulation fields and close the screen, using oversRemainingInDay as stored by show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SydaTec;

public class AutoPlayScreen : MonoBehaviour
{

	public static AutoPlayScreen instance;
	public GameObject parentPanel;
	public Image countryFlag1;
	public Image countryFlag2;
	public Text countryText1;
	public Text countryText2;
	public GameObject autoPlay10ButtonGO;
	public GameObject autoPlayDayButtonGO;
	/// <summary>
	/// Set only by show; autoPlayDayButton and callback_rewardedAutoplayInning read it, so show
	/// must run before either of them.
	/// </summary>
	public int oversRemainingInDay = 0;



	public void Awake()
	{
		instance = this;
	}

	public void show()
	{
		Debug.Log ("AutoPlayScreen : show()");
		// A time scale of 0 stops scaled-time gameplay while the screen is open; hide restores it
		// to 0.9.
		Time.timeScale = 0.0f;
		parentPanel.SetActive (true);

		countryFlag1.sprite = Match.mmd.yourTeam.flag;
		countryFlag2.sprite = Match.mmd.opponentTeam.flag;
		countryText1.text = Match.mmd.yourTeam.teamName;
		countryText2.text = Match.mmd.opponentTeam.teamName;


		//check autoPlay 10 button should be shown or not.
		oversRemainingInDay = DaySystem.oversRemainingInDay ();
		// For example, 11 remaining overs show the button, while exactly 10 hide it.
		if(10 < oversRemainingInDay){//only show if overs remaining > 10
			autoPlay10ButtonGO.SetActive (true);
		}else{//o/w hide
			autoPlay10ButtonGO.SetActive (false);
		}
	}

	public void hide()
	{
		Debug.Log ("AutoPlayScreen : hide()");
		Time.timeScale = 0.9f;
		parentPanel.SetActive (false);
	}

	public void autoPlay10Button()
	{
		Debug.Log ("AutoPlayScreen : autoPlay10Button()");
		ModalPanel.Instance()
			.Choice("Watch video to autoplay 10 overs?",()=>{

				if (NAZARASDK.Mediation.isVideoAvailable()) {
					BeltarixSDKML.instance.vidoePlace = "autoPlay10";
					BeltarixSDKML.instance.adLocation = "autoPlay10";
					BeltarixSDKML.instance.adType = "rewardedVideo";
					BeltarixSDKML.instance.ShowRewardedVideoAds ();
					BeltarixSDKML.instance.TDAdsEvent ("rewardedVideo", "yes");
				} else {
					BeltarixSDKML.instance.TDAdsEvent ("rewardedVideo", "no");
					StartCoroutine (alertForNoInternet ());
				}
				// StartCoroutine runs alertForNoInternet only up to its first yield, so that alert
				// opens a frame later, after this ClosePanel call.
				ModalPanel.Instance ().ClosePanel ();
				Debug.Log ("AutoPlayScreen:autoPlay10Button() MODAL : yes");
				Adscalls.instance.PauseEvent ("AutoPlay");
			}, () =>{
				Debug.Log ("AutoPlayScreen : autoPlay10Button() MODAL : no");
			}, "YES", "NO");
	}
	public IEnumerator alertForNoInternet(){
		yield return 0;
		// Either branch's OK button calls backButton, which hides this screen and reopens the
		// pause menu.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			ModalPanel.Instance ()
				.Alert ("Unable to find internet connection." +
				"\nCheck your connection and retry", () => {
					backButton ();
				}, "OK");
		} else {
			ModalPanel.Instance ().Alert ("Sorry, no video ad available."+
			"\nPlease try again later", ()=>{
					backButton ();
				}, "OK");
		}
	}

	public void callback_rewardedAutoplay10(){
		
		Match.mmd.oversToSimulate = 10;
		// 10 overs at 6 balls each gives 60 balls to simulate.
		Match.mmd.countableBallsToSimulate = 10 * 6;
		Match.mmd.currentInnings.testSimulate = true;


		ModalPanel.Instance().Alert("Autoplay will begin from next ball.", ()=>{
			SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			hide ();
		}, "OKAY");
	}

	public void autoPlayDayButton()
	{
		Debug.Log ("AutoPlayScreen:autoPlayDayButton()");
		string message = " ";
		// The prompt counts one more over than oversRemainingInDay. For example, 0 remaining gives
		// "autoplay 1 over" with no question mark, and 4 remaining gives "5 overs?".
		if(oversRemainingInDay+1 == 1)
		{
			message = "Watch video to autoplay " + (oversRemainingInDay+1) + " over";
		}
		else
		{
			message = "Watch video to autoplay " + (oversRemainingInDay+1) + " overs?";
		}
		ModalPanel.Instance()
			.Choice(message,()=>{
				Debug.Log ("AutoPlayScreen:autoPlayDayButton() MODAL : yes");
				if (NAZARASDK.Mediation.isVideoAvailable()) {
					BeltarixSDKML.instance.vidoePlace = "autoPlayInning";
					BeltarixSDKML.instance.adLocation = "autoPlayInning";
					BeltarixSDKML.instance.adType = "rewardedVideo";
					BeltarixSDKML.instance.ShowRewardedVideoAds ();
					BeltarixSDKML.instance.TDAdsEvent ("rewardedVideo", "yes");
				} else {
					BeltarixSDKML.instance.TDAdsEvent ("rewardedVideo", "no");
					StartCoroutine (alertForNoInternet ());
				}
				ModalPanel.Instance ().ClosePanel ();
				Adscalls.instance.PauseEvent ("AutoPlay");
			},()=>{
				Debug.Log ("AutoPlayScreen:autoPlayDayButton() MODAL : no");
			}, "YES", "NO");
	}

	public void callback_rewardedAutoplayInning(){

		Match.mmd.tillDayEnd =  true;
		Match.mmd.oversToSimulate = oversRemainingInDay;
		// For example, 5 remaining overs set 30 balls to simulate.
		Match.mmd.countableBallsToSimulate = oversRemainingInDay * 6;
		Match.mmd.currentInnings.testSimulate = true;
		InningSummary.instance.showVideoAdOnInningEnd = false;//show video ad wont pop up


		ModalPanel.Instance().Alert("Autoplay will begin from next ball.", ()=>{
			SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			hide ();
		}, "OKAY");
	}

	public void backButton(){
		Debug.Log ("AutoPlayScreen:backButton()");
		hide ();
		// The flag is set before pauseBtn is called, so it is already true while pauseBtn runs.
		PauseMenu.pm.backFromAutoPlayScreen = true;
		PauseMenu.pm.pauseBtn ();
	}

}
