/*
 * Keeps one MPUserStatsUI copy under this transform, made from a component-typed prefab, and shows
 * it on each call.
 */
using UnityEngine;

public class InstantiateMpStats : MonoBehaviour {

    public MPUserStatsUI mPlayerStatsPrefab;

    public static InstantiateMpStats instance;

    public MPUserStatsUI screenInstance;

    private void Awake() {
        instance = this;
    }

    public void InstantiatePrefab() {
        // Unity's null comparison also treats a destroyed copy as null, so that copy would be
        // recreated.
        if(screenInstance == null) {
            screenInstance = Instantiate(mPlayerStatsPrefab, transform, false);
        }
        screenInstance.show();
    }

}
