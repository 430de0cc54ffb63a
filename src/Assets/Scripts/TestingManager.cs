/*
 * Holds inspector toggles grouped under headers for tutorial, energy system, daily spin, analytics
 * events, ads and T-N-B. Awake exposes them through a static instance, and this class reads none
 * of them itself.
 */
using UnityEngine;

public class TestingManager : MonoBehaviour
{

    public static TestingManager instance;

    [Header("TUTORIAL")]
    public bool makeTutorialActive;
    public bool makeTutorialAlwaysActive;

    public bool makeMPMainMenuTutorialActive;
    public bool makeMPMainMenuTutorialAlwaysActive;

    [Header("ENERGY SYSTEM")]
    public bool makeEnergySystemActive;
    public bool Testing_EnergySystemActive;

    [Header("DAILY SPIN")]
    public bool makeDailySpinActive;
    public bool makeDailySpinEveryRunActive;

    [Header("ANALYTICS EVENTS")]
    public bool enableAppIceEvents;
    public bool enableTDEvents;

    [Header("ADS")]
    public bool enableInterstitialAd;
    public bool enableVideoAd;

    [Header("T-N-B")]
    public bool makeTnBActive;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }
}
