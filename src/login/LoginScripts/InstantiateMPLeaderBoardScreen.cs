using UnityEngine;

public class InstantiateMPLeaderBoardScreen : MonoBehaviour {
    public GameObject mpLeaderBoardScreenPrefab;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMPLeaderBoardScreen instance;

    private void Awake() {
        instance = this;
        targetPositionTransform = transform;
    }

    public void InstantiatePrefab(MpTournament mpTournament, int tabNumber) {
        if(!instantiateOnlyOnce) {
            Instantiate(mpLeaderBoardScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
        MPLeaderBoardScreen.instance.show(mpTournament, tabNumber);
    }
}
