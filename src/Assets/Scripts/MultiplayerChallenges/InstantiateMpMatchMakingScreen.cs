using UnityEngine;

public class InstantiateMpMatchMakingScreen : MonoBehaviour {
    public GameObject mpMatchMakingPrefab;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpMatchMakingScreen instance;
    private MpMatchMaking mpMatchMaking_Instance;

    private void Awake() {
        instance = this;
        targetPositionTransform = transform;
    }

    public MpMatchMaking InstantiatePrefab() {
        if(!instantiateOnlyOnce) {
            mpMatchMaking_Instance = Instantiate(mpMatchMakingPrefab, targetPositionTransform, false).GetComponent<MpMatchMaking>();
            instantiateOnlyOnce = true;
        }
        return mpMatchMaking_Instance;
    }
}
