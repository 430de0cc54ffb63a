/*
 * Trigger hook that registers a hit through BallInformationHolder only while the ball is
 * delivered.
 */
using UnityEngine;

public class BattingTriggerTesting : MonoBehaviour
{
	void Start()
	{

	}

	public void OnTriggerEnter()
	{
		if (Match.mmd.currentInnings.inningStates == InningStates.ballDelivered)
		{
			BallInformationHolder.ballInfo.hitBallByTriggerTesting();
		}
	}


	void Update()
	{

	}
}
