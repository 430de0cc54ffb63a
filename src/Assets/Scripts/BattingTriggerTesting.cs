using UnityEngine;

public class BattingTriggerTesting : MonoBehaviour
{
	void Start()
	{

	}

	public void OnTriggerEnter()
	{
		if (Match.mmd.currentInnings.inningStates == InningStates.balldelivered_3)
		{
			BallInformationHolder.ballInfo.hitBallByTriggerTesting();
		}
	}


	void Update()
	{

	}
}
