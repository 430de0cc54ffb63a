/*
 * Creates the multiplayer store screen below this object once, and shows it through
 * MPStoreScreen's static instance each time it is requested.
 */
using UnityEngine;

public class InstantiateMpStore : MonoBehaviour {

    public GameObject mpStorePrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpStore instance;

    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    public void InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            Instantiate(mpStorePrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
        // Shown even when already created, so a hidden store reopens without a second copy.
        MPStoreScreen.instance.show();
    }
}
