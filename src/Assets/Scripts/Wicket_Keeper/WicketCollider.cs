using UnityEngine;

//the batting-end stumps: a delivery that passes through them (not off the bat or pad) bowls the batsman; they break (animator) and glow
public class WicketCollider : MonoBehaviour
{
	public static WicketCollider wcl;
	public Animator wickets;
	public GlowingWicket glw;
	public float halfWidth = 0.15f;	//half the width of the three stumps, plus the ball's radius
	public float height = 0.75f;	//the stumps with the bails, plus the ball's radius
	private Vector3 lastBallPosition;

	void Awake ()
	{
		wcl = this;
	}

	void Update ()
	{
		BallInformationHolder ball = BallInformationHolder.ballInfo;
		if (ball == null)
			return;
		Vector3 now = ball.transform.position;
		Vector3 last = lastBallPosition;
		lastBallPosition = now;
		string state = Match.mmd.currentInnings.inningStates;
		if ((state != InningStates.ballDelivered && state != InningStates.batsmanReactionComplete) || ball.ballchar.isWicket || ball.ballchar.isStruckByBat || ball.ballchar.isHitByLeg)
			return;
		//the ball travels towards +z: did it cross the stumps' plane this frame, and where
		float z = transform.position.z;
		if (!(last.z < z && now.z >= z))
			return;
		Vector3 p = Vector3.Lerp (last, now, (z - last.z) / (now.z - last.z));
		float side = p.x - transform.position.x;
		if (Mathf.Abs (side) > halfWidth || p.y > height)
			return;
		wickets.SetTrigger (side > 0.05f ? AnHash.WicketBreakRight : (side < -0.05f ? AnHash.WicketBreakLeft : AnHash.WicketBreakCenter));
		glw.enabled = true;
		if (ball.ballchar.isNoBall || ball.ballchar.isFreeHit)	//not out off a no-ball or a free hit
			return;
		ball.ballchar.isWicket = true;
		ball.ballchar.outType = OUT_TYPE.BOLD;
		Match.mmd.currentInnings.battingTeam.currentBatsman.setOut (ball.ballchar);
	}

	public void resetWickets ()
	{
		wickets.SetTrigger (AnHash.ResetWicket);
		glw.enabled = false;
	}
}
