/*
 * Chooses and plays the batting shot for a swipe. If a special shot is pending, it is played with
 * a fixed direction. Otherwise each shot in allShots is filtered by batting side, handedness, game
 * mode and power settings, then scored against the normalized swipe. Shots that clear the
 * threshold go into a passed or failed list depending on whether they will finally hit, and one of
 * the first two entries is picked at random. A shot's animation parameters are set before hitball
 * runs, and the ball character records the chosen shot name. Awake registers the static ss
 * instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


internal class ReverseComparer: IComparer<float>
{
	public int Compare(float x, float y)
	{
		return y.CompareTo(x);
	}
}
public class ShotSelector : MonoBehaviour
{
		public static ShotSelector ss;
		public ShotBase[] allShots;
		public ShotBase helicopterShot;
		public ShotBase reverseShot;
		public ShotBase scoopShot;
		public ShotBase upperCutShot;
		public Vector3 playerSwipeDirection;
		public float maxShotScore;
		public ShotBase maxScoreShot;
		public float scoreTemp;
		public ShotBase s;
		public MSortedList shotListPassed=new MSortedList(18);
		public MSortedList shotListFailed=new MSortedList(18);
		public float shotSelectionMagnitude=0.6f;
		public bool battingShotAnimationPlayed;
		private Animator batsmanAnimator;

		void Awake ()
		{
			ss = this;

			if (SwitchingCoroutine.instance.IsPreCompiling) {
				Precompilation ();
			}

		}

		/// <summary>
		/// Requests the function pointer of every method declared on this class, which makes the
		/// runtime compile each one before its first real call. This runs only when the switching
		/// coroutine reports precompiling.
		/// </summary>
		public  void Precompilation ()
		{
			System.Type t = typeof(ShotSelector);
			System.Reflection.MethodInfo[] membersInfo = t.GetMethods (System.Reflection.BindingFlags.DeclaredOnly
				| System.Reflection.BindingFlags.FlattenHierarchy
				| System.Reflection.BindingFlags.NonPublic
				| System.Reflection.BindingFlags.Public
				| System.Reflection.BindingFlags.Instance);

			foreach (var item in membersInfo) {
				item.MethodHandle.GetFunctionPointer ();
			}

		}

		void Start ()
		{
		}

		/// <summary>
		/// Returns false only when no shot was chosen and maxShotScore is still -1. First-time
		/// loading outside save mode returns true before any shot is played.
		/// </summary>
		public bool isAvailableThenSelectShotAndHit (SwipeGesture swipeGesture, BallChar bc, Animator batsmanAnimator)
		{
			if (BatsmanInputProcessor.bip.isSpecialShotAvailable) {
				BatsmanInputProcessor.bip.userSpecialShotSelected = true;
				BatsmanInputProcessor.bip.isSpecialShotAvailable = false;
				hitSpecialShot (BatsmanInputProcessor.bip.specialShot);
			} else {
				// -1 means nothing has been chosen yet; any chosen shot replaces it with a score
				// of at least shotSelectionMagnitude.
				maxShotScore = -1f;
				playerSwipeDirection = swipeGesture.direction.normalized;
				shotListPassed.Clear ();
				shotListFailed.Clear ();

				for (int i = 0; i < allShots.Length; i++) {
					s = allShots [i];
					if (Match.mmd.currentInnings.isAIBatting && s.name == "LateCutShot") {
						continue;
					}
					if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded && s.shotName == "HelicopterShot") {
						//weedout for helicoptor at left hand
						continue;
					}
					if (Match.mmd.gameMode.mode == Mode.TEST && (s.shotName == "RampShot" || s.shotName == "ScoopShot")) {
						continue;
					}

					// Defensive shots are offered only to a human batsman who has advanced
					// controls and the power meter off.
					if (s.shotName == "StraightDefensiveShot" || s.shotName == "BackfootDefensiveShot") {
						if (!(Prefences.p.hasAdvanceBattingControls () && !Match.mmd.currentInnings.isAIBatting && PowerMeter.pm.powerType == PowerType.OFF)) {	//shorten line using short circuit
							continue;
						}
					}

					//to prevent a shot that can lead out, inside of being miscast as a shot in a direction back behind the player
					if (!Match.mmd.currentInnings.isAIBatting && Prefences.p.hasAdvanceBattingControls ()) {
						// Without lofted power, shots whose minimum elevation is above 5 are
						// dropped; with power fully off, the three drives are dropped as well.
						if (PowerTypeMethods.allowsLofted (PowerMeter.pm.powerType) == false) {
							if (s.minElevation > 5f) {
								continue;
							}
							if (PowerMeter.pm.powerType == PowerType.OFF) {
								if (s.shotName == "HelicopterShot" || s.shotName == "DriveShot" || s.shotName == "StraightDriveOnShot") {
									continue;
								}
							}
						}
					}

					// The score grows as the swipe lines up with the shot. With the default 0.6
					// threshold, a score of 0.55 is skipped and 0.8 is kept.
					if (s.canBeUsedToHitInDirection (playerSwipeDirection)) {
						scoreTemp = s.dotProductDirection (bc, playerSwipeDirection);

						if (scoreTemp < shotSelectionMagnitude) {	//help here to make sure that the shot magnitude is sufficient to get decent shot
							continue;
						}

						s.rehreshWontHitFinally ();

						// Shots that would not connect still go into the failed list, so a shot
						// can be chosen even when none passes.
						if (s.wontHitFinally) {
							shotListFailed.Add (scoreTemp, s);
						} else {

							// This 0.6 check is fixed and separate from shotSelectionMagnitude, so
							// lowering that field below 0.6 changes only which shots reach the
							// failed list.
							if (scoreTemp > 0.6f) {
								shotListPassed.Add (scoreTemp, s);
							}
						}
					}
				}

				Debug.Log ("shotListPassed.Length : " + shotListPassed.Count + "  shotListFailed.Length : " + shotListFailed.Count);
				if (shotListPassed.Count > 0) {
					
                    // The integer Random.Range excludes its upper bound, so this picks index 0 or
                    // 1 when two or more shots passed, and only index 0 when exactly one did.
                    int index = Random.Range(0, Mathf.Min(shotListPassed.Count, 2));
					maxScoreShot = (ShotBase)shotListPassed.getObject (index);
					maxShotScore = shotListPassed.getKey (index);
				} else {
					
					int index = Random.Range(0, Mathf.Min(shotListFailed.Count, 2));
					maxScoreShot = (ShotBase)shotListFailed.getObject (index);
					maxShotScore = shotListFailed.getKey (index);
				}
			}

			if (FirstTimeLoadingMethods.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode)
				return true;

			if (maxShotScore < 0f) {
				return false;
			} else {
				// On the tutorial's first ball of over 1 against an AI bowler, a fixed drive for
				// the batsman's hand is played instead. The recorded shot name below still comes
				// from maxScoreShot.
				if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.isAIBowling && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0) {
					if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
						hitShot (getShotFromName ("CoverDriveOffShot"), batsmanAnimator);
					} else {
						hitShot (getShotFromName ("OnDriveOnShot"), batsmanAnimator);
					}
				} else {
					hitShot (maxScoreShot, batsmanAnimator);
				}
				string shotName = maxScoreShot.name;

				BallInformationHolder.ballInfo.ballchar.isBattingAnimationPlayed = true;
				BallInformationHolder.ballInfo.ballchar.selectedShotName = maxScoreShot.shotName;
				return true;
			}
		}

		/// <summary>
		/// Animation parameters are set before hitball runs, and the animator is kept in the
		/// private field afterwards.
		/// </summary>
		public void hitShot (ShotBase s, Animator batsmanAnimator)
		{
			s.setAnimationParameter ();
			s.hitball (batsmanAnimator);
			this.batsmanAnimator = batsmanAnimator;
		}

		/// <summary>
		/// Special shots ignore the swipe and use a fixed direction, mirrored in x for
		/// left-handers; the reverse shot, for example, is (-0.75, 0.5) right-handed and (0.75,
		/// 0.5) left-handed. A shot matching none of the four keeps the previous direction. A score
		/// of 5 passes the caller's non-negative check.
		/// </summary>
		public void hitSpecialShot (ShotBase s)
		{
			if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
				if (s == helicopterShot) {
					playerSwipeDirection = new Vector3 (0.1f, -1, 0);
				} else if (s == reverseShot) {
					playerSwipeDirection = new Vector3 (-0.75f, 0.5f, 0);
				} else if (s == scoopShot) {
					playerSwipeDirection = new Vector3 (0.5f, 0.5f, 0);
				} else if (s == upperCutShot) {
					playerSwipeDirection = new Vector3 (-0.5f, 0.5f, 0);
				}
			} else {	//left handed


				if (s == helicopterShot) {
					playerSwipeDirection = new Vector3 (-0.1f, -1, 0);
				} else if (s == reverseShot) {
					playerSwipeDirection = new Vector3 (0.75f, 0.5f, 0);
				} else if (s == scoopShot) {
					playerSwipeDirection = new Vector3 (-0.5f, 0.5f, 0);
				} else if (s == upperCutShot) {
					playerSwipeDirection = new Vector3 (0.5f, 0.5f, 0);
				}
			}
			BallInformationHolder.ballInfo.ballPositionWhenSwiped = BallInformationHolder.ballInfo.transform.position;
			maxScoreShot = s;
			maxShotScore = 5f;
			s.setAnimationParameter ();
			s.hitball (Match.mmd.currentInnings.battingTeam.currentBatsman.animator);
		}
		 
		/// <summary>
		/// Matches on shotName rather than the object name, and returns the first match or null.
		/// </summary>
		public ShotBase getShotFromName (string name)
		{
			foreach (ShotBase s in allShots) {
				if (s.shotName == name) {
					return s;
				}
			}
			return null;
		}
		 
}
