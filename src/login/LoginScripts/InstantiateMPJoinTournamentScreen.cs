/*
 * Creates the MpJoinTournamentScreen once, as a child of this object, and returns the cached
 * component on every later call; other scripts reach it through the static instance assigned in
 * Awake.
 */
using UnityEngine;

public class InstantiateMPJoinTournamentScreen : MonoBehaviour {
    public GameObject joinTournamentScreenPrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public MpJoinTournamentScreen joinTournamentScreen_Instance;

    public static InstantiateMPJoinTournamentScreen instance;

    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    public MpJoinTournamentScreen InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            // Reserves hierarchy capacity on the parent before the screen's object tree is added
            // under it.
            targetPositionTransform.hierarchyCapacity = 795;
            joinTournamentScreen_Instance = Instantiate(joinTournamentScreenPrefab, targetPositionTransform, false).GetComponent<MpJoinTournamentScreen>();
            instantiateOnlyOnce = true;
        }
        return joinTournamentScreen_Instance;
    }
}
