/*
 * Creates the join-room screen under this object the first time it is needed, then shows it
 * through MPJoinRoomScreen's static instance on every call.
 */
using UnityEngine;

public class InstantiateMpJoinRoom : MonoBehaviour {
    public GameObject mpJoinRoomPrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpJoinRoom instance;
    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    public void InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            Instantiate(mpJoinRoomPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
        // Called after Instantiate so that MPJoinRoomScreen's Awake has had a chance to set its
        // static instance on the first call.
        MPJoinRoomScreen.instance.show();
    }
}
