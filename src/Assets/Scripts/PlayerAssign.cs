/*
 * Holds the batting selection buttons. Awake calls MyAwake on each in array order.
 * assignPlayerInfo refreshes each with its index and sets selectNextBatsmanFromNow once any
 * entry's p reports isOut; only Awake clears that flag.
 */
using UnityEngine;

public class  PlayerAssign :MonoBehaviour
{
	public PlayerSelectionBtn[] pal;

	public static PlayerAssign instance;
	public bool selectNextBatsmanFromNow;
	void Awake(){
		instance = this;
		
		for (int i = 0; i < pal.Length; i++) {
			pal[i].MyAwake();
		}
        selectNextBatsmanFromNow = false;
	}

    public void assignPlayerInfo()
    {
		for (int i = 0; i < pal.Length; i++)
        {
			pal[i].refreshData(i);
			if (pal[i].p.isOut)
            {
                selectNextBatsmanFromNow = true;
            }
        }
    }
}
