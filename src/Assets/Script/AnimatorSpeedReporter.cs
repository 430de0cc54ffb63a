/*
 * When reportSpeed is set, writes the animator's current speed into animatorSpeedString each
 * frame, as text that reads "null" or "catch" when no animator can be found.
 */
using UnityEngine;

public class AnimatorSpeedReporter : MonoBehaviour {
    
    public string animatorSpeedString;
    public Animator animator;
    public bool reportSpeed;

	// Update is called once per frame
	void Update () {

        if(reportSpeed) {
            
            // With no animator assigned it tries the current batsman's, and retries every frame
            // until one is found.
            if(animator == null)
            {
                try
                {
                    animator = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
                }
                catch(System.Exception)
                {
                    animatorSpeedString = "catch";
                }
            }

            if(animator == null)
            {
                animatorSpeedString = "null";
                return;
            }
            animatorSpeedString = "Speed: " + animator.speed;
        }
	}
}
