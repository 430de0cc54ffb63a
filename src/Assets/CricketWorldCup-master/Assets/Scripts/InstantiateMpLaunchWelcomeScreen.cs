using UnityEngine;

public class InstantiateMpLaunchWelcomeScreen : MonoBehaviour {
    public GameObject mpLaunchWelcomeScreenPrefab;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpLaunchWelcomeScreen instance;

    private void Awake() {
        instance = this;
        targetPositionTransform = transform;
    }

    public void InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            Instantiate(mpLaunchWelcomeScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
    }
}
