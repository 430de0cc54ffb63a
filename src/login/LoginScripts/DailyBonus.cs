using UnityEngine;
using UnityEngine.UI;

// The daily bonus pop-up: shows today's coins and collects them into the multiplayer wallet.
public class DailyBonus : MonoBehaviour {
    public static DailyBonus instance;
    public Text rewardText;
    private int reward;

    private void Awake() {
        instance = this;
    }

    public void ShowDailyBonusPopUp(int amount) {
        reward = amount;
        rewardText.text = amount.ToString();
        gameObject.SetActive(true);
        if(LoadMPDashBoardScreen.instance != null) {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.D_BONUS;
        }
    }

    public void CollectRewardsButton() {
        GameRPCs.instance.RPC_CollectDailyReward(NkSessionMgr.mgr._client, reward, (coins) => {
            MPWallet.instance.fetchMPWallet();
        }, (error) => {
            Debug.Log("DailyBonus:CollectRewardsButton()>>    " + error.Message);
        });
        gameObject.SetActive(false);
    }
}
