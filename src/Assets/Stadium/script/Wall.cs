using UnityEngine;

//a boundary wall or rope piece: notes that the ball hit it (Stadium.isInBoundary reads and resets justHit)
public class Wall : MonoBehaviour
{
	public bool justHit;

	void OnCollisionEnter (Collision c)
	{
		if (BallInformationHolder.ballInfo != null && c.gameObject == BallInformationHolder.ballInfo.gameObject)
			justHit = true;
	}
}
