/*
 * Holds replay-camera offsets and an angle transform set in the inspector, and exposes them
 * through a static instance assigned in Awake.
 */
using UnityEngine;

public class MiddleRegionReplayCamera : MonoBehaviour
{
	[Header ("Camera Offsets")]
	public int xFactorPositive;
	public int xFactorNegative;
	public int zFactorPositive;
	public int zFactorNegative;
	public Transform angleTransform;

	public static MiddleRegionReplayCamera instance;

	void Awake(){
		instance = this;
	}
}
