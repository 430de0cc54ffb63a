/*
 * Places the batting team's current batsman and runner at startupPoint on Start, then walks each
 * one forward every frame until it is within 1 unit of its end marker along x. Each player stops
 * on its own, and once both are in range, moveplayers is cleared and Update does nothing more.
 * Only the x coordinate is compared.
 */
using UnityEngine;

public class PlayerWalkinAnimations : MonoBehaviour
{
	public static PlayerWalkinAnimations instance;

	public GameObject striker;

	public GameObject runner;

	public Animation walk1;

	public Animation walk2;

	public Animation walk3;

	public Animation walk4;

	public Animation walk5;

	public GameObject strikerEnd;

	public GameObject runnerEnd;

	public GameObject startupPoint;

	public bool moveplayers;

	public bool assignPals;

	public Vector3 moveStriker;

	public Vector3 moveRunner;

	private void Start()
	{
		instance = this;
		assignPals = true;
		moveplayers = true;
		createPlayers();
	}

	public void createPlayers()
	{
		// Both currentBatsman and runner must already be set when Start runs.
		striker = Match.mmd.currentInnings.battingTeam.currentBatsman.gameObject;
		runner = Match.mmd.currentInnings.battingTeam.runner.gameObject;
		striker.transform.position = startupPoint.transform.position;
		runner.transform.position = startupPoint.transform.position;
	}

	private void Update()
	{
		if (moveplayers)
		{
			if (Mathf.Abs(striker.transform.position.x - strikerEnd.transform.position.x) > 1f || Mathf.Abs(runner.transform.position.x - runnerEnd.transform.position.x) > 1f)
			{
				if (Mathf.Abs(striker.transform.position.x - strikerEnd.transform.position.x) > 1f)
				{
					// The speed is 3 units per second of scaled time; at 60 fps each step is about
					// 0.05 units.
					striker.transform.Translate(striker.transform.forward * Time.deltaTime * 3f);
				}
				if (Mathf.Abs(runner.transform.position.x - runnerEnd.transform.position.x) > 1f)
				{
					runner.transform.Translate(runner.transform.forward * Time.deltaTime * 3f);
				}
			}
			else
			{
				reachedDestination();
			}
		}
	}

	/// <summary>
	/// Public, so other code can stop the walk as well.
	/// </summary>
	public void reachedDestination()
	{
		moveplayers = false;
	}
}
