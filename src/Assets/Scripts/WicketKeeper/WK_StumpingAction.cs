/*
 * Describes a wicketkeeper stumping move and where the keeper and hand should be to make it. Four
 * presets are kept in a static array, and generateRandomStumpingAction picks one into
 * cachedStumpingAction. Both position methods read that cached preset rather than the instance
 * they are called on, so it must be picked first. getHandPosition calls
 * getKeeperPositionForStumping, which also stores the keeper spot it returns.
 */
using UnityEngine;

public class WK_StumpingAction {

	/// <summary>
	/// Shared by every instance; null until generateRandomStumpingAction runs.
	/// </summary>
	public static WK_StumpingAction cachedStumpingAction;

	/// <summary>
	/// Hand offset from the keeper's root, rotated by the keeper's facing in getHandPosition.
	/// </summary>
	public Vector3 deltaRootPosToHand;
	public string animationTrigger;
	public string stateNameInAimator;
	public int stumpingAnimationNumber;
	public float startCatchingCodeDiff;
	public float startStumpingAnimationDiff;
	public float stumpingTime;
	public float timeToChangeStateAfterStumping;
	public float makeBallChildDiff;
	public float keeperOffsetFromWicket;
	public Vector3 tempPosition = new Vector3(0, 0, 0);

	/// <summary>
	/// Copies each argument into the field of the same name without checking it.
	/// </summary>
	public WK_StumpingAction (Vector3 deltaRootPosToHand, string animationTrigger, string stateNameInAimator,
							  int stumpingAnimationNumber, float startCatchingCodeDiff, float startStumpingAnimationDiff,
							  float stumpingTime, float timeToChangeStateAfterStumping, float makeBallChildDiff, float keeperOffsetFromWicket) {
		this.deltaRootPosToHand = deltaRootPosToHand;
		this.animationTrigger = animationTrigger;
		this.stateNameInAimator = stateNameInAimator;
		this.stumpingAnimationNumber = stumpingAnimationNumber;
		this.startCatchingCodeDiff = startCatchingCodeDiff;
		this.startStumpingAnimationDiff = startStumpingAnimationDiff;
		this.stumpingTime = stumpingTime;
		this.timeToChangeStateAfterStumping = timeToChangeStateAfterStumping;
		this.makeBallChildDiff = makeBallChildDiff;
		this.keeperOffsetFromWicket = keeperOffsetFromWicket;
	}

	/// <summary>
	/// Written by getKeeperPositionForStumping and read back by getHandPosition.
	/// </summary>
	private Vector3 keeparTargetPosition;

	public Vector3 getHandPosition(Vector3 wicketPosition, Vector3 throwingFrom) {
		Vector3 keeperPosition = getKeeperPositionForStumping (wicketPosition, throwingFrom);
		Quaternion keeperRotation = Quaternion.LookRotation (keeperPosition - throwingFrom);
		// While a run is being taken, the cached preset's hand offset is used; otherwise a fixed
		// offset of 0.7 up and 0.35 back in the keeper's frame.
		if (BattingManager.bm.takingRun) {
			return keeparTargetPosition + keeperRotation * cachedStumpingAction.deltaRootPosToHand;
		} else {
			return keeparTargetPosition + keeperRotation * new Vector3(0, 0.7F ,- 0.35F);
		}
	}

	public Vector3 getKeeperPositionForStumping(Vector3 wicketPosition, Vector3 throwingFrom) {
		// Takes the unit direction from the thrower to the wicket, turns it about the vertical
		// axis by the preset's offset, and places the keeper 0.7 units past the wicket. Example: a
		// wicket at the origin, a thrower at (0, 0, -10) and an offset of 10 degrees give about
		// (0.12, 0, 0.69).
		keeparTargetPosition = wicketPosition + ((Quaternion.Euler (0.0F, cachedStumpingAction.keeperOffsetFromWicket, 0.0F)) * ((wicketPosition - throwingFrom).normalized) * 0.7f);
		return keeparTargetPosition;
	}

	public static void generateRandomStumpingAction() {
		// Random.Range with int bounds excludes the upper one, so any of the four presets can be
		// picked.
		cachedStumpingAction = actions [UnityEngine.Random.Range (0, actions.Length)];
	}

	/// <summary>
	/// The left presets turn the keeper spot by +10 degrees and the right ones by -10.
	/// </summary>
	public static WK_StumpingAction StumpToLeftShort = new WK_StumpingAction (new Vector3 (0.15F, 0.5F, -0.2F), "WK_LeftShort_RecieveAndStump", "WicketKeeper Machine.leftShortDistanceStumping", 1, 13F, 7F, 0.35F, 0.45F, 0.10F, 10.0F);
	public static WK_StumpingAction StumpToLeftLong = new WK_StumpingAction (new Vector3 (0.4F, 0.5F, -0.2F), "WK_LeftLong_RecieveAndStump", "WicketKeeper Machine.leftLongDistanceStumping", 2, 13F, 10F, 0.35F, 0.45F, 0.05F, 10.0F);
	public static WK_StumpingAction StumpToRightShort = new WK_StumpingAction (new Vector3 (-0.15F,0.5F, -0.4F), "WK_RightShort_RecieveAndStump", "WicketKeeper Machine.rightShortDistanceStumping", 3, 13F, 7F, 0.35F, 0.45F, 0.10F, -10.0F);
	public static WK_StumpingAction StumpToRightLong = new WK_StumpingAction (new Vector3 (-0.4F, 0.75F, -0.8F), "WK_RightLong_RecieveAndStump", "WicketKeeper Machine.rightLongDistanceStumping", 4, 13F, 8F, 0.35F, 0.45F, 0.05F, -10.0F);
	/// <summary>
	/// Static fields initialise in textual order, so the presets must stay above this array or it
	/// would hold nulls.
	/// </summary>
	public static WK_StumpingAction[] actions = { StumpToLeftShort, StumpToLeftLong, StumpToRightShort, StumpToRightLong };

}
