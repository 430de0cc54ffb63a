/*
 * Lazily creates one LogoSelectorDialog under this object's transform and returns it to callers
 * through the static instance set in Awake. Later calls return the stored component instead of
 * instantiating the prefab again.
 */
using UnityEngine;

public class InstantiateLogoSelector : MonoBehaviour {
    public GameObject logoSelectorPrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public LogoSelectorDialog logoSelector_Instance;

    public static InstantiateLogoSelector instance;

    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    public LogoSelectorDialog InstantiatePrefab() {
        Debug.Log("InstantiateLogoSelector:InstantiatePrefab()");
        if(!instantiateOnlyOnce) {
            // Passing false places the copy by its local values relative to this parent rather
            // than keeping its world position.
            logoSelector_Instance = Instantiate(logoSelectorPrefab, targetPositionTransform, false).GetComponent<LogoSelectorDialog>();
            instantiateOnlyOnce = true;
        }
        return logoSelector_Instance;
    }
}
