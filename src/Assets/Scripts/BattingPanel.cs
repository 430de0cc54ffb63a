/*
 * Handles the four special-shot buttons on the batting panel, each following the same path. With
 * stock left, a tap is ignored during the tutorial's first over before any ball is bowled.
 * Otherwise it arms the shot on BatsmanInputProcessor, spends one item, flags the current ball as
 * special, saves and refreshes the inventory display, and highlights the chosen shot. With no
 * stock, it checks connectivity and ad availability, pauses the game, and offers a rewarded video
 * through ModalPanel, showing an alert when there is no connection.
 */
using UnityEngine;
using UnityEngine.Events;

public class BattingPanel : MonoBehaviour {

	public GameObject Hitting_Shots_Strikes;
	public Animator FTUEspecialShot;
	/// <summary>
	/// Set in Awake, so the most recently awoken panel is the one reached through it.
	/// </summary>
	public static BattingPanel instance;

	public void Awake(){
		instance=this;
	}

	/// <summary>
	/// Helicopter shot button; the three shot handlers below repeat this flow with their own stock
	/// count, shot and icon.
	/// </summary>
	public void helicopterShotBtn(){
		if(InventoryData.instance.helicopters>0)
		{
			// Tutorial guard: while the FTUE is active, no special shot can be used before the
			// first ball of over 1, and no stock is spent.
			if(TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo==1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count==0)
			return;
			// Arms a special shot and selects ShotSelector's helicopter shot for it.
			BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
			BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.helicopterShot;
			// Stock is spent as soon as the shot is armed.
			InventoryData.instance.helicopters--;
			// Marks the current delivery as one played with a special shot.
			BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;
			// Saves the new count; the refresh below then updates the on-screen numbers.
			InventoryData.instance.setInventory();
			InGameIAPElements.instance.refreshIAPInventoryText();
			InGameIAPElements.instance.showBattingPanel = false;
			// Passes 255 for this shot's selected-state icon.
			GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.helicopter_SelectedSpecialShot,255);
		}
		else
		{
            // Out of stock: a rewarded video is offered only when a network is reachable.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
              if(SydaTec.NAZARASDK.Mediation.isVideoAvailable())
			  {
				// Skips the offer if a modal is already open, so repeated taps do not stack
				// prompts.
				if(!ModalPanel.Instance().modalPanelObject.activeSelf)
				{
				  ModalPanel.Instance().modalPanelObject.SetActive(true);
				  // Pauses gameplay while the choice is open.
				  Time.timeScale = 0f;
						
				  ModalPanel.Instance().Choice("Watch Video To Get 1 Helicopter Shot. ",
											 delegate 
                                             {
                                                // Sets vidoePlace to this shot's tag before the ad
                                                // is requested.
                                                BeltarixSDKML.instance.vidoePlace = "helicopterShot";
                                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                                ModalPanel.Instance().ClosePanel();
											 },
											 delegate {
												 // Declining resumes at a time scale of 0.9, the
												 // value every resume in this class uses.
												 Time.timeScale = 0.9f;
												 ModalPanel.Instance().ClosePanel();
											 },
											"YES","NO");
				}
			  }
			  else
			  {
				 // No video ready: pause and show an alert instead.
				 RewardVideoAdIsNotAvailable();
			  }	
            }
            else
            {
              InternetConnectionPopUp();
            }
        }
	}
	
	/// <summary>
	/// Same flow for the reverse shot, using reverses and the reverseShot tag.
	/// </summary>
	public void reverseShotBtn(){
		if(InventoryData.instance.reverses>0)
		{
			if(TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo==1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count==0)
			return;
			BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
			BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.reverseShot;
			InventoryData.instance.reverses--;
			BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;
			InventoryData.instance.setInventory();
			InGameIAPElements.instance.refreshIAPInventoryText();
			InGameIAPElements.instance.showBattingPanel = false;
			GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.reverseSweep_SelectedSpecialShot,255);
		}
		else
		{
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
              if(SydaTec.NAZARASDK.Mediation.isVideoAvailable())
			  {
				if(!ModalPanel.Instance().modalPanelObject.activeSelf)
				{
				  ModalPanel.Instance().modalPanelObject.SetActive(true);
				  Time.timeScale = 0f;
						
				  ModalPanel.Instance().Choice("Watch Video To Get 1 Reverse Shot. ",
											 delegate 
                                             {
                                                BeltarixSDKML.instance.vidoePlace = "reverseShot";
                                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                                ModalPanel.Instance().ClosePanel();
											 },
											 delegate {
												 Time.timeScale = 0.9f;
												 ModalPanel.Instance().ClosePanel();
											 },
											"YES","NO");
				}
			  }
			  else
			  {
				 RewardVideoAdIsNotAvailable();
			  }	
            }
            else
            {
              InternetConnectionPopUp();
            }
		}
	}
	/// <summary>
	/// Grants one reverse shot, saves and refreshes it, and resumes at time scale 0.9.
	/// </summary>
	void watchVideoAds(){
		InventoryData.instance.reverses++;
		InventoryData.instance.setInventory();
		InGameIAPElements.instance.refreshIAPInventoryText();
		Time.timeScale = 0.9f;
	}
	/// <summary>
	/// Same flow for the scoop shot, using scoops and the scoopShot tag.
	/// </summary>
	public void scoopShotBtn(){
		if(InventoryData.instance.scoops>0)
		{
			if(TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo==1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count==0)
			return;
			BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
			BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.scoopShot;
			InventoryData.instance.scoops--;
			BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;
			InventoryData.instance.setInventory();
			InGameIAPElements.instance.refreshIAPInventoryText();
			InGameIAPElements.instance.showBattingPanel = false;
			GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.scoop_SelectedSpecialShot,255);
		}
		else
		{
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
			   if(SydaTec.NAZARASDK.Mediation.isVideoAvailable())
			   {
				if(!ModalPanel.Instance().modalPanelObject.activeSelf)
				{
				  ModalPanel.Instance().modalPanelObject.SetActive(true);
				  Time.timeScale = 0f;
						
				  ModalPanel.Instance().Choice("Watch Video To Get 1 Scoop Shot. ",
											 delegate 
                                             {
                                                BeltarixSDKML.instance.vidoePlace = "scoopShot";
                                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                                ModalPanel.Instance().ClosePanel();
											 },
											 delegate {
												 Time.timeScale = 0.9f;
												 ModalPanel.Instance().ClosePanel();
											 },
											"YES","NO");
				}
			   }
			   else
			   {
				 RewardVideoAdIsNotAvailable();
			   }	
            }
            else
            {
              InternetConnectionPopUp();
            }
        }
	}
	
	/// <summary>
	/// Same flow for the uppercut shot, using upper_Cuts and the uppercutShot tag.
	/// </summary>
	public void upperCutShotBtn(){
		if(InventoryData.instance.upper_Cuts>0)
		{
			if(TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo==1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count==0)
			return;
			BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
			BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.upperCutShot;
			InventoryData.instance.upper_Cuts--;
			BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;
			InventoryData.instance.setInventory();
			InGameIAPElements.instance.refreshIAPInventoryText();
			InGameIAPElements.instance.showBattingPanel = false;
			GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.upperCut_SelectedSpecialShot,255);
		}
		else
		{
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
              if(SydaTec.NAZARASDK.Mediation.isVideoAvailable())
			  {
			    if(!ModalPanel.Instance().modalPanelObject.activeSelf)
			    {
				  ModalPanel.Instance().modalPanelObject.SetActive(true);
				  Time.timeScale = 0f;
						
				  ModalPanel.Instance().Choice("Watch Video To Get 1 Uppercut Shot. ",
											 delegate 
                                             {
                                                BeltarixSDKML.instance.vidoePlace = "uppercutShot";
                                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                                ModalPanel.Instance().ClosePanel();
											 },
											 delegate {
												 Time.timeScale = 0.9f;
												 ModalPanel.Instance().ClosePanel();
											 },
											"YES","NO");
			    }
			  }
            }	
            else
            {
              InternetConnectionPopUp();
            }
		}
	}

    /// <summary>
    /// Pauses the game and shows a one-button alert; dismissing it resumes at 0.9 and plays the
    /// button sound.
    /// </summary>
    void InternetConnectionPopUp()
    {
        Time.timeScale = 0f;
        ModalPanel.Instance().Alert("You don't have internet connection.",                                                                
                                                  delegate {
                                                      Time.timeScale = 0.9f;
                                                      SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                                                  },
                                                  "OKAY");
    }

    /// <summary>
    /// Same alert pattern, used when no rewarded video is ready.
    /// </summary>
    void RewardVideoAdIsNotAvailable()
    {
        Time.timeScale = 0f;
        ModalPanel.Instance().Alert("No Reward Videos Available to show.",
                                                  delegate {
                                                      Time.timeScale = 0.9f;
                                                      SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                                                  },
                                                  "OKAY");
    }
}
