/*
 * Shows two captain models on the menu screens. menuAnimationInit takes two Player objects from
 * PlayerGOholder, builds them from the captains of two teams and starts their idle animation. The
 * show methods then move them to scene anchor transforms and rebuild their models for newly chosen
 * teams, and hidePlayers parks them far off to the side. p1 and p2 are assigned only in
 * menuAnimationInit, so it has to run before any show, hide or switch call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuAnimation : MonoBehaviour
{

	public GameObject mainMenuScreen;
	public GameObject SettingScreen;
	public float flagCounter ;

	public int lightcounter ;

	public static MenuAnimation instance;

	void Start () {
		instance = this;
		// Keeps the device screen from sleeping while this menu script exists.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		lightcounter = 0;
	}

	Player p1 ;
	Player p2 ;
	public GameObject idle1;
	public GameObject idle2;
	public GameObject idle3Tournament;

	private bool _ShowPlayers;
	private int countryIndex;
	
	/// <summary>
	/// Indexes are positions in AllTeamData.atd.allTeams, while the later show methods index
	/// LoadGameMenu.instance.teamDataArray instead.
	/// </summary>
	public void menuAnimationInit(int yourTeamIndex, int oppTeamIndex)
	{
		
		p1 = PlayerGOholder.pp.getPlayer ();
		p2 = PlayerGOholder.pp.getPlayer ();

		// Each player is built twice: first from its captain's model definition, then from the
		// same name with "Test" appended.
		p1.createPlayer(AllModelDefinations.amd.getModelDefination(AllTeamData.atd.allTeams[yourTeamIndex].captainPlayerInfo.modelDefinationPrefabName));
		p1.createPlayer(AllModelDefinations.amd.getModelDefination(AllTeamData.atd.allTeams[yourTeamIndex].captainPlayerInfo.modelDefinationPrefabName + "Test"));

		// p1 gets free-animation number 6 and the "Batsman0" role; p2 gets number 5 and the
		// "fielder3" role.
		p1.animator.SetInteger (AnHash.WalkNumber, 6);
		p1.animator.SetTrigger (AnHash.Play_FreeAnimations);

		p1.playerRenderer.createHighPolyRole ("Batsman0");
		p1.animator.SetInteger (AnHash.WalkNumber, 6);
		p1.animator.SetTrigger (AnHash.Play_FreeAnimations);
		// Animator.Update(1.5f) advances the animator by 1.5 seconds at once, so the pose is
		// already mid-animation on the first frame shown.
		p1.animator.Update (1.5f);
		p1.animator.speed = 1;
		
		p2.createPlayer (AllModelDefinations.amd.getModelDefination (AllTeamData.atd.allTeams [oppTeamIndex].captainPlayerInfo.modelDefinationPrefabName));
		p2.createPlayer (AllModelDefinations.amd.getModelDefination (AllTeamData.atd.allTeams [oppTeamIndex].captainPlayerInfo.modelDefinationPrefabName + "Test"));
		p2.animator.SetInteger (AnHash.WalkNumber, 5);
		p2.animator.SetTrigger (AnHash.Play_FreeAnimations);

		p2.playerRenderer.createHighPolyRole ("fielder3");
		p2.animator.SetInteger (AnHash.WalkNumber, 5);
		p2.animator.SetTrigger (AnHash.Play_FreeAnimations);
		p2.animator.Update (1.5f);
		p2.animator.speed = 1;

		// The free-animation trigger is fired again one frame later, either by a Unity coroutine
		// or, when the switch is set, through MovementEffects.Timing tied to this gameObject.
		if (!SwitchingCoroutine.instance.Switch_To_MEC) {
			StartCoroutine (ResetPlayerTriggerInNextFrame ());
		} else {
			MovementEffects.Timing.RunCoroutine (_ResetPlayerTriggerInNextFrame ().CancelWith (gameObject));
		}
		p2.playerRenderer.showDemoBallInHand ();
	}
	
	IEnumerator ResetPlayerTriggerInNextFrame()
	{
		yield return null;
		
		p1.animator.SetTrigger (AnHash.Play_FreeAnimations);
		p2.animator.SetTrigger (AnHash.Play_FreeAnimations);
		
	}
	System.Collections.Generic.IEnumerator<float> _ResetPlayerTriggerInNextFrame()
	{
		yield return MovementEffects.Timing.WaitForOneFrame;
		
		p1.animator.SetTrigger (AnHash.Play_FreeAnimations);
		p2.animator.SetTrigger (AnHash.Play_FreeAnimations);
		
	}

	public void showPlayers()
	{
		// The flag is read by _showPlayers to decide whether the non-tournament anchors apply, and
		// hidePlayers clears it.
		_ShowPlayers = true;
		if (!SwitchingCoroutine.instance.Switch_To_MEC) {
			// Both branches start _showPlayers as a Unity coroutine, whose positioning runs at
			// once, before its first yield.
			StartCoroutine(_showPlayers());
		} else {
			StartCoroutine(_showPlayers());
		}
	}

	/// <summary>
	/// Only p1 is moved and rebuilt, keeping its current role, for the team at that index in
	/// teamDataArray.
	/// </summary>
	public void showPlayer1(int yourTeamIndex){
		p1.transform.position = idle1.transform.position;
		p1.transform.rotation = idle1.transform.rotation;
		playerSwitch(p1, AllModelDefinations.amd.getModelDefination(LoadGameMenu.instance.teamDataArray[yourTeamIndex].captainPlayerInfo.modelDefinationPrefabName));
	}

	/// <summary>
	/// Like showPlayer1 but for p2, which also gets the demo ball back in its hand after the
	/// rebuild.
	/// </summary>
	public void showPlayer2(int oppTeamIndex){
		p2.transform.position = idle2.transform.position;
		p2.transform.rotation = idle2.transform.rotation;
		playerSwitch(p2, AllModelDefinations.amd.getModelDefination(LoadGameMenu.instance.teamDataArray[oppTeamIndex].captainPlayerInfo.modelDefinationPrefabName));
		p2.playerRenderer.showDemoBallInHand ();
	}
	
	public void showPlayers (int yourTeamIndex, int oppTeamIndex) {
		p1.transform.position = idle1.transform.position;
		p1.transform.rotation = idle1.transform.rotation;
		playerSwitch(p1, AllModelDefinations.amd.getModelDefination(LoadGameMenu.instance.teamDataArray[yourTeamIndex].captainPlayerInfo.modelDefinationPrefabName));
		p2.transform.position = idle2.transform.position;
		p2.transform.rotation = idle2.transform.rotation;
		playerSwitch(p2, AllModelDefinations.amd.getModelDefination(LoadGameMenu.instance.teamDataArray[oppTeamIndex].captainPlayerInfo.modelDefinationPrefabName));
		p2.playerRenderer.showDemoBallInHand ();
	}
	/// <summary>
	/// Outside tournament mode this does nothing.
	/// </summary>
	public void showPlayerTournament(int yourTeamIndex){
		if (TournamentManager.instance.isTournamentModeActive) {
			p1.transform.position = idle3Tournament.transform.position;
			p1.transform.rotation = idle3Tournament.transform.rotation;
			playerSwitch(p1, AllModelDefinations.amd.getModelDefination(TournamentTeamSelectionScreen.instance.UITeams[yourTeamIndex].captainPlayerInfo.modelDefinationPrefabName));
		}
	}
	
	/// <summary>
	/// Tournament mode places only p1, at the tournament anchor; otherwise both players are placed
	/// only while _ShowPlayers is true.
	/// </summary>
	IEnumerator _showPlayers () {
		if (TournamentManager.instance.isTournamentModeActive) {
			p1.transform.position = idle3Tournament.transform.position;
			p1.transform.rotation = idle3Tournament.transform.rotation;
		} else if(_ShowPlayers){
			p1.transform.position = idle1.transform.position;
			p1.transform.rotation = idle1.transform.rotation;
			
			p2.transform.position = idle2.transform.position;
			p2.transform.rotation = idle2.transform.rotation;
			p2.playerRenderer.showDemoBallInHand ();
		}
		yield return null;
	}

	/// <summary>
	/// Same placement as _showPlayers, but it yields through MovementEffects.Timing for one frame.
	/// </summary>
	System.Collections.Generic.IEnumerator<float> _showPlayers_()
	{
		if (TournamentManager.instance.isTournamentModeActive) {
			p1.transform.position = idle3Tournament.transform.position;
			p1.transform.rotation = idle3Tournament.transform.rotation;
		} else if(_ShowPlayers){
			p1.transform.position = idle1.transform.position;
			p1.transform.rotation = idle1.transform.rotation;

			p2.transform.position = idle2.transform.position;
			p2.transform.rotation = idle2.transform.rotation;
			p2.playerRenderer.showDemoBallInHand ();
		}
		yield return MovementEffects.Timing.WaitForOneFrame;
	}


	public void hidePlayers () {
		_ShowPlayers = false;
		// x = 5000 puts both players far outside the menu camera's view rather than disabling
		// them.
		p1.transform.position = Vector3.right * 5000;
		p2.transform.position = Vector3.right * 5000;
		// Each player's blob shadow object is set active again while it is parked.
		p1.GetComponentInChildren<ShadowMaker> ().blobShadow.gameObject.SetActive (true);
		p2.GetComponentInChildren<ShadowMaker> ().blobShadow.gameObject.SetActive (true);
		PlayerGOholder.pp.hideDemoBallInHand ();
	}

	/// <summary>
	/// Rebuilds p from the new definition, then re-creates the high-poly role from whatever role
	/// its renderer currently holds, so a batsman stays a batsman across team changes.
	/// </summary>
	public void playerSwitch(Player p , ModelDefination md)
	{
		p.createPlayer (md);
		p.playerRenderer.createHighPolyRole (p.playerRenderer.role);
	}
	/// <summary>
	/// Counts calls in a cycle: calls 1 to 30 leave lightcounter at 1 to 30, and the 31st call
	/// resets it to 0.
	/// </summary>
	public void UpdateMenuAnimation(){
		lightcounter++;
		if (lightcounter > 0 && lightcounter <= 10) {
			
		} else if (lightcounter > 10 && lightcounter <= 20) {
	
		} else if (lightcounter > 20 && lightcounter <= 30) {
	
		} else {
			lightcounter = 0;
		}

	}
}
