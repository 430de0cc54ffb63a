/*
 * Provides the left and right strafe buttons. Each press checks that the batsman stays within x of
 * ±0.75, sets the strafe direction that BatsmanInputProcessor.staffing reads, and starts that
 * coroutine in LateUpdate unless a strafe is already running. The buttons are hidden at start and
 * after delivery, and shown only with normal controls outside the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using MovementEffects;

public class BatsmanMoveControlPannel : MonoBehaviour {
	public static BatsmanMoveControlPannel bmc;
	public Image strafeLeft;
	public Image strafeRight;

	public int moveToInt;

	void Awake()
	{
		bmc = this;
	}
	// Use this for initialization
	void Start () {
		hideStrafeControls();
	}

	/// <summary>
	/// Sets moveToInt to 1, which staffing turns into movement toward −x. The animator's strafe
	/// float is 1 here and 0 in RightBtn. The tutorial is notified even when the position limit
	/// blocks the move.
	/// </summary>
	public void LeftBtn()
	{
		if(BattingManager.bm.actual.position.x > -0.75f)
		{
			moveToInt = 0;
			moveToInt++;
			if(!BatsmanInputProcessor.bip.isStaffing)
			{

				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetFloat(AnHash.BT_StaffingFloat,1f);
				
				Timing.RunCoroutine(BatsmanInputProcessor.bip.staffing(), Segment.LateUpdate);
			}
		}
        TutorialManager.instance.strafeButtonPressed();

    }
	public void RightBtn()
	{ 
		if(BattingManager.bm.actual.position.x < 0.75f)
		{	
			moveToInt = 0;
			moveToInt--;
			if(!BatsmanInputProcessor.bip.isStaffing)
			{	

				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetFloat(AnHash.BT_StaffingFloat,0f);

				Timing.RunCoroutine(BatsmanInputProcessor.bip.staffing(), Segment.LateUpdate);
			}
		}
        TutorialManager.instance.strafeButtonPressed();
    }
	public void hideStrafeControls()
	{
        GameManager.gm.set_Transparency_Raycasttarget(strafeLeft, 0, false);
        GameManager.gm.set_Transparency_Raycasttarget(strafeRight, 0, false);
        TutorialManager.instance.hideBatsmanStrafeInfo2();
        TutorialManager.instance.hideBatsmanStrafeInfo1();
        TutorialManager.instance.hideBattingRadarHUDInstructions1();
        TutorialManager.instance.hideBattingRadarHUDInstructions2();
        TutorialManager.instance.hidePlay3Balls();
    }

    /// <summary>
    /// Returns early unless normal controls are on. In the tutorial's first over, once two balls
    /// have been played, it shows the play-three-balls prompt.
    /// </summary>
    public void showStrafeControls()
    {
        if (!Prefences.p.hasNormalBattingControls()){
            return;
        }
        if (!TutorialManager.IsFTUEActive)
        {
            GameManager.gm.set_Transparency_Raycasttarget(strafeLeft, 255, true);
            GameManager.gm.set_Transparency_Raycasttarget(strafeRight, 255, true);
        }
        Over currOver = Match.mmd.currentInnings.overManager.currentOver;
        if (currOver.overNo == 1 && TutorialManager.IsFTUEActive) {
            if (currOver.balls.Count == 2)
            {
                TutorialManager.instance.showPlay3Balls();
            }
            InGameIAPElements.instance.showBattingPanel = false;
        }
	}
}
