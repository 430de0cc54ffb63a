using UnityEngine;

public class InstantiateMpMatchSettings : MonoBehaviour {
    public GameObject mpMatchSettingsPrefab;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpMatchSettings instance;
    private MpMatchSettingsScreen mpMatchSettings_Instance;

    private void Awake() {
        instance = this;
        targetPositionTransform = transform;
    }

    public MpMatchSettingsScreen InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            mpMatchSettings_Instance = Instantiate(mpMatchSettingsPrefab, targetPositionTransform, false).GetComponent<MpMatchSettingsScreen>();
            instantiateOnlyOnce = true;
        }
        return mpMatchSettings_Instance;
    }
}
