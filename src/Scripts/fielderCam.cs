using UnityEngine;

//the camera that follows the fielder chasing the ball; each ball it takes one of its viewpoints (offsets from the fielder) at random
public class fielderCam : MonoBehaviour
{
    public static fielderCam fc;
    public Vector3[] offsets = { new Vector3(0, 3, -8), new Vector3(6, 2.5f, -4), new Vector3(-6, 2.5f, -4) };
    public int current;

    void Awake()
    {
        fc = this;
    }

    public void generateNewRandom()
    {
        current = Random.Range(0, offsets.Length);
    }

    void LateUpdate()
    {
        Player p = FieldManager.fm.closestP;
        if (p == null || Match.mmd.currentInnings.inningStates != InningStates.ballHitTravelling)
            return;
        transform.position = p.transform.position + p.transform.rotation * offsets[current];
        transform.LookAt(BallInformationHolder.ballInfo.transform.position);
    }
}
