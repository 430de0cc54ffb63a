/*
 * Runs the pre-match coin toss screen. prepareToShow fills the names, flags, multiplayer tints and
 * stats of both teams from Match.mmd and shows the coin selection panel. A heads or tails button
 * calls performToss, which draws the result and starts the animateResult coroutine. That coroutine
 * plays the coin, scales the two country panels toward winner and loser sizes, then shows the won
 * or lost screen. The selection buttons write tossWon and userBatsFirst into Match.mmd and set
 * TossCutScene's cutSceneEnded flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TeamStatsViewInfo
{
	public Text rank;
	public Text wins;
	public Text losses;
	public Text matches;
	/// <summary>
	/// Writes each number as text into its label; all four Text references are used without null
	/// checks, so each must be assigned.
	/// </summary>
	public void set (int rank, int wins, int losses, int matches)
	{
		this.rank.text = rank.ToString ();
		this.wins.text = wins.ToString ();
		this.losses.text = losses.ToString ();
		this.matches.text = matches.ToString ();
	}
}

public class Toss_Controller : MonoBehaviour  {
	/// <summary>
	/// Assigned in Awake, so it points to the most recently awakened controller.
	/// </summary>
	public static Toss_Controller instance;
	
		
	public GameObject interactiveScreens;
	public GameObject coinSelectionScreen;
	public GameObject tossWonScreen;
	public GameObject tossLostScreen;
	public GameObject lostScreenBattingBtn;
	public GameObject lostScreenBowlingBtn;

	public Transform yourCountryPanel;
	public Transform oppoCountryPanel;

	public Text announceTossResult;
	public Animator coinTossingAnimator;

	public Text oppTeamName1;
	public Text yourTeamName1;
	
	public Image oppImage1;
	public Image yourImage1;
    public Image mpOppImageBg;
    public Image mpYourImagebg;
	public Image oppBigBgImage;
	public Image yourBigBgImge;
	/// <summary>
	/// headSelected is set by the head or tail button; tossWon is set in performToss and read by
	/// every later step, including the result screens and the select buttons.
	/// </summary>
	bool headSelected;
	bool tossWon;
	public TeamStatsViewInfo yourTeamStats;
	public TeamStatsViewInfo oppTeamStats;
    
	// video ad feature
    public GameObject videoAdButtonForBat;
    public GameObject videoAdButtonForBowl;
	/// <summary>
	/// instance is set before the object deactivates itself, so the controller stays reachable
	/// while hidden until prepareToShow turns the screens on.
	/// </summary>
	void Awake () {
		instance = this;
        videoAdButtonForBat.SetActive(false);
        videoAdButtonForBowl.SetActive(false);
        gameObject.SetActive(false);
        announceTossResult.text = " ";
	}

    /// <summary>
    /// Resets the panels to coin selection with both result screens hidden, so it must run before
    /// the heads or tails buttons are usable.
    /// </summary>
    public void prepareToShow()
    {
        Team team1 = Match.mmd.yourTeam;
        Team team2 = Match.mmd.opponentTeam;
        oppTeamName1.text = team2.fullName.ToUpper();
        yourTeamName1.text = team1.fullName.ToUpper();
        oppImage1.sprite = Match.mmd.opponentTeam.flag;
        oppBigBgImage.sprite = Match.mmd.opponentTeam.flag;
        yourImage1.sprite = Match.mmd.yourTeam.flag;
        yourBigBgImge.sprite = Match.mmd.yourTeam.flag;
        // Only multiplayer matches show the tinted flag backgrounds; otherwise they are reset to
        // white and hidden.
        if (Match.mmd.isMultiplayerMatch)
        {
            mpOppImageBg.enabled = true;
            mpYourImagebg.enabled = true;
            mpOppImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
            mpYourImagebg.color = LoadGameScenes.instance.mpYourTeamBgColor;
        }
        else
        {
            mpOppImageBg.color = Color.white;
            mpYourImagebg.color = Color.white;
            mpOppImageBg.enabled = false;
            mpYourImagebg.enabled = false;
        }
        coinSelectionScreen.SetActive(true);
        tossWonScreen.SetActive(false);
        tossLostScreen.SetActive(false);


         yourTeamStats.set (team1.rank, team1.wins, team1.losses, team1.matches);
		oppTeamStats.set (team2.rank, team2.wins, team2.losses, team2.matches);

		interactiveScreens.SetActive (true);
	}

	public void headBtn()
	{
		headSelected = true;
		performToss ();
	}


	public void TailBtn()
	{
		headSelected = false;
		performToss ();
	}

	public void performToss()
	{
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		coinSelectionScreen.SetActive (false);
		coinTossingAnimator.gameObject.SetActive (true);
		// The integer Range excludes 5, giving 0 to 4; only 0 and 1 win, so the user wins 2 times
		// in 5.
		int tossRandom = Random.Range (0, 5);
		if (tossRandom < 2) {
			tossWon = true;
		} else {
			tossWon = false;
		}
        // if it is FTUE or Batting or Bowling tutorial then dont win the toss
        if (Prefences.p.IsFTUE || Prefences.p.IsBattingTutorial || Prefences.p.IsBowlingTutorial)
        {
            tossWon = false;
        }		
		StartCoroutine (animateResult ());
	}

    float transitionTime;
	public IEnumerator animateResult()
    {
        yield return new WaitForSeconds(0.3f);
        // On a win the coin lands on the face the user picked; on a loss it lands on the other
        // one, e.g. heads picked and lost fires TossToTail.
        if (tossWon){
            coinTossingAnimator.SetTrigger (headSelected ? AnHash.TossToHead : AnHash.TossToTail);
		}else {
            coinTossingAnimator.SetTrigger (headSelected ? AnHash.TossToTail: AnHash.TossToHead);
		}
        yield return new WaitForSeconds(1f);

        transitionTime = 0.3f;
        announceTossResult.text = tossWon ? "YOU HAVE WON THE TOSS" : "YOU HAVE LOST THE TOSS";
        // The panels lerp by Time.deltaTime * 4 per frame for about 0.3 s. At 60 fps that is about
        // 18 frames of roughly 6.7% each, covering about 71% of the distance, so the 1.05 and 0.8
        // targets are approached but not reached.
        while (true)
        {
            if (tossWon)
            {
                yourCountryPanel.localScale = Vector3.Lerp(yourCountryPanel.localScale, new Vector3(1.05f, 1.05f, 0f), Time.deltaTime * 4);
                oppoCountryPanel.localScale = Vector3.Lerp(oppoCountryPanel.localScale, new Vector3(0.8f, 0.8f, 0f), Time.deltaTime * 4);
            }
            else
            {
                yourCountryPanel.localScale = Vector3.Lerp(yourCountryPanel.localScale, new Vector3(0.8f, 0.8f, 0f), Time.deltaTime * 4);
                oppoCountryPanel.localScale = Vector3.Lerp(oppoCountryPanel.localScale, new Vector3(1.05f, 1.05f, 0f), Time.deltaTime * 4);
            }
            transitionTime -= Time.deltaTime;
            if (transitionTime < 0)
            {
                break;
            }
            yield return null;
        }
        
        // The coin stays visible for 1.5 s after the panel scaling before it is hidden.
        yield return new WaitForSeconds (1.5f);
		coinTossingAnimator.gameObject.SetActive (false);
        showBattingBowlingSelection();

        // video ads are only offered when the network is reachable
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            ShowVideoAdButtons();
        }
	}

    public void showBattingBowlingSelection()
    {
        if (tossWon)
        {
		    tossWonScreen.SetActive (true);
	    }
        else
        {
		    tossLostScreen.SetActive (true);
            if(Prefences.p.IsFTUE || Prefences.p.IsBattingTutorial)
            {
                Match.mmd.userBatsFirst = true;
            }
            else if(Prefences.p.IsBowlingTutorial)
            {
                Match.mmd.userBatsFirst = false;
            }
            else
            {
                // Only 3 and 4 pass the check, so outside the tutorials the user is made to bat
                // first 2 times in 5.
                Match.mmd.userBatsFirst = Random.Range(0, 5) > 2 ? true : false;
            }

		    // After a loss the choice is made for the user, and only the button matching it is
		    // shown.
		    lostScreenBattingBtn.SetActive (Match.mmd.userBatsFirst);
		    lostScreenBowlingBtn.SetActive (!Match.mmd.userBatsFirst);
	    }
    }

    
    /// <summary>
    /// Offers a rewarded video for the choice the user did not get: if batting was assigned, the
    /// bowl ad button appears, and vice versa; nothing is shown after a win.
    /// </summary>
    private void ShowVideoAdButtons()
    {
        if (!tossWon)
        {
            if (lostScreenBattingBtn.activeSelf)
            {
                videoAdButtonForBowl.SetActive(true);
            }
            else
            {
                videoAdButtonForBat.SetActive(true);
            }
        }
    }

	/// <summary>
	/// The select buttons are the only place tossWon is copied into Match.mmd, and they also end
	/// the cut scene.
	/// </summary>
	public void selectBattingBtn()
	{
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		TossCutScene.instance.cutSceneEnded = true;
		Match.mmd.tossWon = tossWon;
		Match.mmd.userBatsFirst = true;
	}

	public void selectBowlingBtn()
	{
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		TossCutScene.instance.cutSceneEnded = true;
		
		Match.mmd.tossWon = tossWon;
        Match.mmd.userBatsFirst = false;
	}

	/// <summary>
	/// Ends the cut scene without changing userBatsFirst, so the choice drawn in
	/// showBattingBowlingSelection stands.
	/// </summary>
	public void lostScreenBtn()
	{
		TossCutScene.instance.cutSceneEnded = true;
	}
    
    /// <summary>
    /// Does nothing but play the click sound while the FTUE is active. Otherwise, the visible ad
    /// button sets the placement strings to batting or bowling before asking the mediation layer
    /// for a video.
    /// </summary>
    public void WatchAdsToBatOrBowlButton()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

        if (!TutorialManager.IsFTUEActive)
        {
            if(videoAdButtonForBat.activeSelf)
            {
                BeltarixSDKML.instance.vidoePlace = "battingToss";
                BeltarixSDKML.instance.adLocation = "battingToss";
                BeltarixSDKML.instance.adType = "rewardedVideo";
            }
            else
            {
                BeltarixSDKML.instance.vidoePlace = "bowlingToss";
                BeltarixSDKML.instance.adLocation = "bowlingToss";
                BeltarixSDKML.instance.adType = "rewardedVideo";
            }
                      
            // Logs an ad event with yes or no for availability, then either shows the rewarded
            // video or shows a message that none is available.
            if (SydaTec.NAZARASDK.Mediation.isVideoAvailable())
            {
                BeltarixSDKML.instance.TDAdsEvent("rewardedVideo", "yes");
                BeltarixSDKML.instance.ShowRewardedVideoAds();
            }
            else
            {
                BeltarixSDKML.instance.TDAdsEvent("rewardedVideo", "no");
                NotificationMessage.nm.ComeAndShow("No Reward Videos Available to show");
            }

        }
    }
}
