/*
 * Fills the batsman and bowler reorderable lists from player data and reads the user's order back
 * out. getPlayersOrder sorts the rows by on-screen height, copies the player keys and bowler field
 * plans to TeamStrategyScreen, and sends them to DataStorage. While parentObject is active, Update
 * enables the image on the opposite half of the screen for as long as a touch that began on one
 * half is down.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MultiplayerCore;
using Nakama;
public class ROLItemDataHandler : MonoBehaviour {

	public static ROLItemDataHandler instance;
	public ReOrderableList ROLBatsman, ROLBowler;
	public PlayerInfo[] playersInfosBatsman, playersInfosBowler;
	public string[] orderedBatsmans,orderedBowlers;
	int[] fieldPlans;
	public Image disableleftSwipe,disableRightSwipe;
	public GameObject parentObject;
	string[] bowlingOrder;
	List<ROLDragHandler> tempList = new List<ROLDragHandler> ();

	Sprite flag;
	void Awake()
	{
		instance = this;
		touchEnded ();
	}

	public void setROLPlayerProfileBatsMan(PlayerInfo[] pi)
	{
			// generateView creates exactly pi.Length rows, so listItems[i] lines up with pi[i].
			// The stored array is the caller's own array, not a copy.
			ROLBatsman.generateView (pi.Length);
		playersInfosBatsman = null;
		playersInfosBatsman = new PlayerInfo[pi.Length];
		playersInfosBatsman = pi;
		for (int i = 0; i < pi.Length; i++) 
		{
			var item = ROLBatsman.listItems [i];
			item.GetComponentInChildren<ROLBatsmanItem>().setData(pi[i]);
		}
	}

	public void setROLPlayerProfileBowler(PlayerInfo[] pi,int[] fieldPLan)
	{
			// fieldPLan must hold at least pi.Length entries, and bowler i gets fieldPLan[i].
			ROLBowler.generateView (pi.Length);
		playersInfosBowler = null;
		playersInfosBowler = new PlayerInfo[pi.Length];
		playersInfosBowler = pi;
		for (int i = 0; i < pi.Length; i++) 
		{
			var item = ROLBowler.listItems [i];
			item.GetComponentInChildren<ROLBowlerItem>().setData(pi[i],fieldPLan[i]);
		}
	}

	public void getPlayersOrder()
	{
		orderedBatsmans = new string[playersInfosBatsman.Length];
		tempList.Clear ();
		for (int i = 0; i < orderedBatsmans.Length; i++) {
			tempList.Add (ROLBatsman.verticalLayoutTransform.GetChild (i).GetComponentInChildren<ROLDragHandler>());
		}
		// Sorting by world y, highest first, makes the saved order match the top-to-bottom order
		// on screen whatever the child order is. The loop above expects the layout to have as many
		// children as players.
		tempList.Sort( (ROLDragHandler p1, ROLDragHandler p2)=>{return p2.transform.position.y.CompareTo(p1.transform.position.y);});
		for (int i = 0; i < tempList.Count; i++) {
			orderedBatsmans[i] = tempList[i].GetComponentInChildren<ROLBatsmanItem>().playerInfo.keyName;;
		}

		orderedBowlers = new string[playersInfosBowler.Length];
		fieldPlans = new int[playersInfosBowler.Length];
		tempList.Clear ();
		for (int i = 0; i < orderedBowlers.Length; i++) {
			tempList.Add (ROLBowler.verticalLayoutTransform.GetChild (i).GetComponentInChildren<ROLDragHandler>());
		}
		tempList.Sort( (ROLDragHandler p1, ROLDragHandler p2)=>{return p2.transform.position.y.CompareTo(p1.transform.position.y);});
		for (int i = 0; i < orderedBowlers.Length; i++) {
			orderedBowlers[i] = tempList[i].GetComponentInChildren<ROLBowlerItem>().playerInfo.keyName;
			fieldPlans[i] = tempList[i].GetComponentInChildren<ROLBowlerItem>().fieldPlanIndex;
		}

		TeamStrategyScreen.instance.orderedBatsmans = orderedBatsmans;
		TeamStrategyScreen.instance.orderedBowlers = orderedBowlers;
		TeamStrategyScreen.instance.fieldPlans = fieldPlans;
		// The callback ignores the returned error.
		DataStorage.updateTeamAndStrategy (NkSessionMgr.mgr._client, MyMath.arrayToList (orderedBowlers), MyMath.arrayToList (orderedBatsmans), MyMath.arrayToList (fieldPlans),(INError error)=>{
		});
	}


	void Update() {
		if(parentObject.activeSelf && Input.touchCount > 0){
			foreach (Touch touch in Input.touches) {
				processTouch (touch);
			}
		}
	}

	void processTouch(Touch touch) {
		switch (touch.phase) {
		case TouchPhase.Began:
			// Screen.width/2 is integer division, so a width of 1081 gives 540. A touch exactly at
			// that x enables neither image.
			if(touch.position.x<Screen.width/2){
				DoLeftSideStuff();
			}else if(touch.position.x>Screen.width/2){
				DoRightSideStuff();
			}
			break;
		// Any touch ending clears both images, even while another finger is still down.
		case TouchPhase.Ended:
			touchEnded();
			break;
		}
	}

	public void DoLeftSideStuff()
	{
		disableRightSwipe.enabled = true;
	}

	public void DoRightSideStuff()
	{
		disableleftSwipe.enabled = true;
	}

	public void touchEnded()
	{
		disableRightSwipe.enabled = false;
		disableleftSwipe.enabled = false;
	}

	public void disableOrdering()
	{
		// Enables both images at once. The next touchEnded clears them again.
		disableRightSwipe.enabled = true;
		disableleftSwipe.enabled = true;
	}
}
