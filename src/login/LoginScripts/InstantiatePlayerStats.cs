/*
 * Builds the PlayerStatsDialog on first request as a child of this object and returns the cached
 * dialog afterwards. The dashboard's Escape handling also reads the public field directly.
 */
using UnityEngine;

public class InstantiatePlayerStatsDialog : MonoBehaviour {
    public GameObject playerStatsDialogPrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    /// <summary>
    /// Null before the first InstantiatePrefab call, which is why the dashboard checks it before
    /// use.
    /// </summary>
    public PlayerStatsDialog playerStatsDialog_Instance;

    public static InstantiatePlayerStatsDialog instance;

    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    public PlayerStatsDialog InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            // Reserves hierarchy capacity on the parent before the dialog's object tree is added
            // under it.
            targetPositionTransform.hierarchyCapacity = 795;
            playerStatsDialog_Instance = Instantiate(playerStatsDialogPrefab, targetPositionTransform, false).GetComponent<PlayerStatsDialog>();
            instantiateOnlyOnce = true;
        }
        return playerStatsDialog_Instance;
    }
}
