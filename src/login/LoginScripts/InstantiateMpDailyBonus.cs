/*
 * Asks the server whether a daily reward can be claimed and, when it can, makes sure the bonus
 * popup exists under this object and shows it with the reward amount. fetchDailyBonus starts the
 * RPC, the success callback does the instantiation and showing, and errors are only logged.
 */
using UnityEngine;

public class InstantiateMpDailyBonus : MonoBehaviour {
    public GameObject mpDailyBonusPrefab;
    private RectTransform targetPosition;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpDailyBonus instance;

    private void Awake() {
        instance = this;
        targetPosition = GetComponent<RectTransform>();
        targetPositionTransform = transform;
    }

    private void InstantiatePrefab(int amount) {
        if(!instantiateOnlyOnce) {
            Instantiate(mpDailyBonusPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
        // Runs on every call, not just the first, so the popup is shown again even when the prefab
        // already exists; DailyBonus.instance has to be non-null by this point.
        DailyBonus.instance.ShowDailyBonusPopUp(amount);
    }

    public void fetchDailyBonus() {
        GameRPCs.instance.RPC_CheckDailyReward(NkSessionMgr.mgr._client, callbackDailyRewards, handleError);
    }

    private void callbackDailyRewards(CheckDailyReward dailyReward) {
        // A null response shows nothing and logs nothing.
        if(dailyReward != null) {
            Debug.Log(dailyReward.available_at + "      " + dailyReward.is_available);
            if(dailyReward.is_available) {
                InstantiatePrefab(dailyReward.reward);
            }
        }
    }

    private void handleError(Nakama.INError error) {
        Debug.Log("InstantiateMpDailyBonus:handleError()>>    " + error.Message);
    }
}
