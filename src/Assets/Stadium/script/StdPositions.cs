/*
 * Scene-wide registry of marker transforms assigned in the Inspector. It covers stumps and
 * creases, wide-ball markers with separate ones for test mode, and start, intermediate, end and
 * temporary spots for the batsman and runner on each side. It also holds umpire spots, bowler
 * release points and LBW references. Awake stores the component in the static s, so consumers read
 * positions through StdPositions.s, and only after this Awake has run. There is no logic here;
 * moving a Transform in the scene moves the position every consumer sees.
 */
using UnityEngine;

public class StdPositions : MonoBehaviour {
	
	public static StdPositions s;

	public Transform bowlingWicket ;
	public Transform battingWicket;

	public Transform keeperPositionForStumping;
	public  Transform battingCrease;
	public Transform altRunningCrease;
	public Transform altBattingCrease;

	public Transform widePositionLeft;
	public Transform widePositionRight;
	public Transform testWidePositionLeft;
	public Transform testWidePositionRight;

	public Transform resetPositionForPlayers;

	[Header("Batsman Positions")]

	public Transform batsmanPosLeft;
	public Transform batsmanPosRight;

	public Transform batsmanIntPosLeft;
	public Transform batsmanIntPosRight;

	public Transform batsmanEndPosLeft;
	public Transform batsmanEndPosRight;

	public Transform batsmanTempPosLeft;
	public Transform batsmanTempPosRight;

	[Header("Runner Positions")]

	public Transform runnerPosLeft;
	public Transform runnerPosRight;

	public Transform runnerCreasePosLeft;
	public Transform runnerCreasePosRight;

	public Transform runnerIntPosLeft;
	public Transform runnerIntPosRight;

	public Transform runnerEndPosLeft;
	public Transform runnerEndPosRight;

	public Transform runnerTempPosLeft;
	public Transform runnerTempPosRight;

	[Header("Umpire Positions")]

	public Transform umpirePosition;
	public Transform umpPosLeft_RunnerSide;
	public Transform umpPosRight_RunnerSide;

	public Transform endumpPosLeft_RunnerSide;
	public Transform endumpPosRight_RunnerSide;

	/// <summary>
	/// Release points are grouped by the side in the header, then by Fast, Spin and SFast, each
	/// with a left and right variant.
	/// </summary>
	[Header("Bowler Release LeftSide")]
	public Transform ReleasePos_FastLeft_LeftSide;
	public Transform ReleasePos_FastRight_LeftSide;

	public Transform ReleasePos_SpinLeft_LeftSide;
	public Transform ReleasePos_SpinRight_LeftSide;

	public Transform ReleasePos_SFastLeft_LeftSide;
	public Transform ReleasePos_SFastRight_LeftSide;

	[Header("Bowler Release RightSide")]
	public Transform ReleasePos_FastLeft_RightSide;
	public Transform ReleasePos_FastRight_RightSide;

	public Transform ReleasePos_SpinLeft_RightSide;
	public Transform ReleasePos_SpinRight_RightSide;

	public Transform ReleasePos_SFastLeft_RightSide;
	public Transform ReleasePos_SFastRight_RightSide;



	[Header("others")]
	public Transform BowlerGoesOutOfRunnersWayRight;		//for action animation motion
	public Transform BowlerGoesOutOfRunnersWayLeft;

	public Transform demoPositionForKeeper;

	[Header("FOR LBW")]
	public Transform leftStumpPosition;							//for LBW selectionc
	public Transform rightStumpPosition;
	public Transform bailposition;							//for LBW positions

	void Awake(){
		s = this;

	}
}
