/*
 * Runs a first-time tutorial across the multiplayer menus: the team selector, the team strategy
 * screen, the dashboard, the room list and the fixture screen. Most show methods work the same way
 * when IsFTUE is true. They turn on that screen's ftueBG, save a control's current parent in the
 * screen's myParentTransform, and move the control under an ftue parent so it stays clickable
 * above the dim layer. Most also open a CustomPopUp hint. The matching done or clicked method
 * moves the control back to the saved parent and hides the hint. Each screen has one saved-parent
 * field, so a show and its done must be paired before the next show on that screen.
 */
using UnityEngine;

public class MpMainMenuFTUE : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it points at the last instance that woke.
	/// </summary>
	public static MpMainMenuFTUE instance;

	public bool mpTSBatsman_OnlyOnce;

	private void Awake()
	{
		
		instance = this;
	}

	// Utility Functions
	public bool IsFTUE
	{
		// The stored preference is consulted only while makeMPMainMenuTutorialActive is set; an
		// unset key reads "True", so the tutorial runs until something writes false. If that flag
		// is off, makeMPMainMenuTutorialAlwaysActive forces true; with neither flag the tutorial
		// is off.
		get
		{
			if(TestingManager.instance.makeMPMainMenuTutorialActive)
			{
				return PlayerPrefs.GetString("IsMPMainMenuFTUE", "True") == "True"; 
			}

			if(TestingManager.instance.makeMPMainMenuTutorialAlwaysActive)
			{
				return true;
			}
			
			return false;
		}
		set
		{
			// bool.ToString() yields "True" or "False", which matches the string comparison in the
			// getter. The write happens whatever the testing flags say.
			PlayerPrefs.SetString("IsMPMainMenuFTUE", value.ToString());
        }
	}

	private void startFTUE()
	{
		
	}

	public void showEditTeam()
	{
		if(IsFTUE)
		{


			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);
			// The original parent must be captured before reparenting; editTeamDone puts the field
			// back there. Passing true to SetParent keeps its on-screen position while it moves
			// above ftueBG.
			InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform = InstantiateMpTeamSelector.instance.InstantiatePrefab().editNameGO.transform.parent;
			InstantiateMpTeamSelector.instance.InstantiatePrefab().editNameGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);

			CustomPopUp.instance.show(205, 50, -110, 130, "ENTER YOUR DREAM TEAM NAME.", false);
	
		}
	}

	public void editTeamDone()
	{
		if(IsFTUE)
		{
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
			// Restores into whatever myParentTransform holds now. If another show ran on this
			// selector since showEditTeam, the field holds that control's parent instead.
			InstantiateMpTeamSelector.instance.InstantiatePrefab().editNameGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);
                CustomPopUp.instance.hide();
		}
	}

	public void showSelectLogo()
	{
		if(IsFTUE)
		{
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform = InstantiateMpTeamSelector.instance.InstantiatePrefab().editLogoGO.transform.parent;
			InstantiateMpTeamSelector.instance.InstantiatePrefab().editLogoGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);

			CustomPopUp.instance.show(240, 50, 120, 130, "PICK A LOGO FOR YOUR DREAM TEAM.", false);
	
		}
	}

	public void logoSelectionDone()
	{
		if(IsFTUE)
		{
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().editLogoGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);
                CustomPopUp.instance.hide();
		}
	}

	public void showSelectPlayers()
	{
		if(IsFTUE)
		{
			
		
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform = InstantiateMpTeamSelector.instance.InstantiatePrefab().selectPlayerGO.transform.parent;
			InstantiateMpTeamSelector.instance.InstantiatePrefab().selectPlayerGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentLeft, true);

			CustomPopUp.instance.show(250, 70, 62, 57, "PICK YOUR XI DREAM TEAM MEMBERS. (YOU CAN ALSO USE AUTO SELECT).", false);

			// Stores its parent in myParentTransform2, so the selectPlayerGO parent saved just
			// above is not overwritten.
			showAutoSelectPlayers();
			
			InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteriaForFTUE();
			InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.SetActive(true);
			// This panel's own parent is not saved. playerSelectionDone moves it into
			// myParentTransform, the parent selectPlayerGO had before the tutorial.
			InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);


				
		}
	}

	public void playerSelectionDone()
	{
		if(IsFTUE)
		{
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().selectPlayerGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);
				// Returns autoSelectGO to myParentTransform2 and turns ftueBG off a second time.
				autoSelectionDone();
				CustomPopUp.instance.hide();

			InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.SetActive(false);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);

		}
	}

	public void showAutoSelectPlayers()
	{
		if(IsFTUE)
		{
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform2 = InstantiateMpTeamSelector.instance.InstantiatePrefab().autoSelectGO.transform.parent;
			InstantiateMpTeamSelector.instance.InstantiatePrefab().autoSelectGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);
		}
	}

	public void autoSelectionDone()
	{
		if(IsFTUE)
		{
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().autoSelectGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform2, true);
		}
	}

	public void showConfirmTeam()
	{
		if(IsFTUE)
		{
			// The confirm step uses no dim layer; it only highlights the button with a bounce.
			InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
			InstantiateMpTeamSelector.instance.InstantiatePrefab().confirmTeamGO.GetComponent<BounceEffectUI>().isBouncing = false;

			InstantiateMpTeamSelector.instance.InstantiatePrefab().confirmTeamGO.GetComponent<BounceEffectUI>().startBounce();
		}
	}

	public void confirmTeamDone()
	{
		if(IsFTUE)
		{
			InstantiateMpTeamSelector.instance.InstantiatePrefab().confirmTeamGO.GetComponent<BounceEffectUI>().resetToOriginal();
		}
	}


	public void showBatsmanReordering()
	{
		if(IsFTUE)
		{
			
			TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(true);
			TeamStrategyScreen.instance.myParentTransform = TeamStrategyScreen.instance.batsmanReOrderPanelGO.transform.parent;
			TeamStrategyScreen.instance.batsmanReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.ftueParentLeft, true);

			CustomPopUp.instance.show(250, 70, 125, 80, "REVIEW AND SET BATTING ORDER STRATEGY USING DRAG AND DROP.", false);
		}
	}

	public void batsmanReorderingDone()
	{
		if(IsFTUE)
		{
			// The background stays on here; showSetStrategyBtn, called below, is what switches it
			// off.
			TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(true);
			TeamStrategyScreen.instance.batsmanReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.myParentTransform, true);
                CustomPopUp.instance.hide();

			showSetStrategyBtn();
		}
	}

	public void showFieldSelectionBtn()
	{
		if(IsFTUE)
		{
			TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(true);
			// Shares myParentTransform with the batsman panel, so the batsman step must be
			// finished first.
			TeamStrategyScreen.instance.myParentTransform = TeamStrategyScreen.instance.bowlersReOrderPanelGO.transform.parent;
			TeamStrategyScreen.instance.bowlersReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.ftueParentRight, true);

			CustomPopUp.instance.show(250, 70, 114, 70, "REVIEW AND SET BOWLING ORDER AND FIELD PLAN STRATEGY.", false);

		}
	}
	public void fieldSelectionBtnClicked()
	{
		if(IsFTUE)
		{
			TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(true);
			TeamStrategyScreen.instance.bowlersReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.myParentTransform, true);
                CustomPopUp.instance.hide();

		}
	}
	
	public void showSetStrategyBtn()
	{
		if(IsFTUE)
		{
			TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(false);
			TeamStrategyScreen.instance.confirmTeamGO.GetComponent<BounceEffectUI>().isBouncing = false;
			TeamStrategyScreen.instance.confirmTeamGO.GetComponent<BounceEffectUI>().startBounce();

		}
	}

	public void setStrategyClicked()
	{
		if(IsFTUE)
		{
			TeamStrategyScreen.instance.confirmTeamGO.GetComponent<BounceEffectUI>().resetToOriginal();
		}
	}


	public void showEditTeamBtn()
	{
		if(IsFTUE)
		{
			// The dashboard has a single ftueParent, used by both its highlighted buttons.
			LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(true);
			LoadMPDashBoardScreen.instance.myParentTransform = LoadMPDashBoardScreen.instance.editTeamGO.transform.parent;
			LoadMPDashBoardScreen.instance.editTeamGO.transform.SetParent(LoadMPDashBoardScreen.instance.ftueParent, true);
		}
	}
		public void editTeamBtnClicked()
	{
		if(IsFTUE)
		{
			LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(false);
			LoadMPDashBoardScreen.instance.editTeamGO.transform.SetParent(LoadMPDashBoardScreen.instance.myParentTransform, true);
		}
	}


	public void showJoinBtnRoom()
	{
		if(IsFTUE)
		{
			LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(true);
			LoadMPDashBoardScreen.instance.myParentTransform = LoadMPDashBoardScreen.instance.joinRoomGO.transform.parent;
			LoadMPDashBoardScreen.instance.joinRoomGO.transform.SetParent(LoadMPDashBoardScreen.instance.ftueParent, true);

			CustomPopUp.instance.show(220, 50, 120, 95, "JOIN ROOM TO PICK A CHALLENGE.", false);
		}
	}
	public void joinRoomBtnClicked()
	{
		if(IsFTUE)
		{
			LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(false);
			LoadMPDashBoardScreen.instance.joinRoomGO.transform.SetParent(LoadMPDashBoardScreen.instance.myParentTransform, true);
                CustomPopUp.instance.hide();
		}
	}


	/// <summary>
	/// Dims the room list without highlighting anything or opening a hint.
	/// </summary>
	public void showDarkPanel()
	{
		if(IsFTUE)
		{
			MPRoomScrollView.instance.ftueBG.gameObject.SetActive(true);
		}
	}

	public void showJoinTournament()
	{
		if(IsFTUE)
		{
			MPRoomScrollView.instance.ftueBG.gameObject.SetActive(true);
			// The highlighted tournament entry is produced by the room list itself, so no
			// reparenting happens here.
			MPRoomScrollView.instance.InitializeFtueItem();

			CustomPopUp.instance.show(190, 70, -40, -128, "SELECT CLASSIC CHALLENGE TO FIND OPPONENTS.", false);
		}
	}
	public void joinTournamentClicked()
	{
		if(IsFTUE)
		{
			MPRoomScrollView.instance.ftueBG.gameObject.SetActive(false);
                CustomPopUp.instance.hide();
		}
	}

	public void showFixture()
	{
		if(IsFTUE)
		{
			MPLeaderBoardScreen.instance.ftueBG.gameObject.SetActive(true);
			// The fixture entry shown during the tutorial is filled in by the leaderboard screen.
			MPLeaderBoardScreen.instance.setFtueFixtureItemData();

			CustomPopUp.instance.show(200, 50, 180, 35, "TAP PLAY TO START MATCH.", false);
		}
	}
		public void fixturePlayBtnClicked()
	{
		if(IsFTUE)
		{
		}
	}
}
