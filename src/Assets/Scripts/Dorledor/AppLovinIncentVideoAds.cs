/*
 * Listens for rewarded-video ad events by string and grants coins when a reward is approved; the
 * object survives scene loads.
 */
using UnityEngine;

public class AppLovinIncentVideoAds: MonoBehaviour {
    // Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
	}

    void OnEnable() {
    }

    void OnDisable() {
    }
    void onAppLovinEventReceived( string ev ) {

        if(ev.Contains("REWARDAPPROVEDINFO")) {
            char[] delimiter = { '|' };
            string[] splitResult = ev.Split(delimiter);

            // Fields are separated by '|', with the amount at 1 and the type at 2; a non-numeric
            // amount makes double.Parse throw.
            double rewardAmount = double.Parse(splitResult[1]);
            string rewardType = splitResult[2];

            CoinManagement.instance.addCoins(50);
        } else if(ev.Contains("LOADEDREWARDED")) {

        } else if(ev.Contains("LOADREWARDEDFAILED")) {

        } else if(ev.Contains("HIDDENREWARDED")) {
        }

    }
}
