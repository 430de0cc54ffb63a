using UnityEngine;

public class InstantiateTeamStrategyScreen : MonoBehaviour {
    public GameObject teamStrategyScreenPrefab;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateTeamStrategyScreen instance;

    private void Awake() {
        instance = this;
        targetPositionTransform = transform;
    }

    public void InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            Instantiate(teamStrategyScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
    }
}
