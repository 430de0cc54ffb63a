/*
 * Provides the single MpTeamSelector copy: it is created from the prefab under this object on
 * first request, and its component is cached in a private field that later calls return.
 */
using UnityEngine;

public class InstantiateMpTeamSelector : MonoBehaviour {

    public GameObject mpTeamSelectorPrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpTeamSelector instance;
    /// <summary>
    /// Null until the first InstantiatePrefab call, and also null afterwards if the prefab has no
    /// MpTeamSelector component.
    /// </summary>
    private MpTeamSelector mpTeamSelector_Instance;
    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    public MpTeamSelector InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            mpTeamSelector_Instance = Instantiate(mpTeamSelectorPrefab, targetPositionTransform, false).GetComponent<MpTeamSelector>();
            instantiateOnlyOnce = true;
        }
        return mpTeamSelector_Instance;
    }
}
