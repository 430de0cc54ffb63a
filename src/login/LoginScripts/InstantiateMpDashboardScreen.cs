/*
 * Instantiates the multiplayer dashboard screen prefab under this object at most once; it neither
 * returns the created object nor shows it.
 */
using UnityEngine;

public class InstantiateMpDashboardScreen : MonoBehaviour {


    public static InstantiateMpDashboardScreen instance;

    public GameObject mpDashBoardScreenPrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    public void InstantiatePrefab() {
        // The flag, not the object, decides; once set it stays true for this component's lifetime,
        // so further calls do nothing.
        if(!instantiateOnlyOnce) {
            Instantiate(mpDashBoardScreenPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
    }
}
