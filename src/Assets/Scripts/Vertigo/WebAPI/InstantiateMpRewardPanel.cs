using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

// Reads the rewards module's answers (leaderboard campaigns won, and the campaigns' prizes) and opens the reward panel
// from its prefab for a campaign won and not yet claimed.
public class InstantiateMpRewardPanel : MonoBehaviour {
    public GameObject mpRewardPanelPrefab;
    private Transform targetPositionTransform;
    private bool instantiateOnlyOnce;

    public static InstantiateMpRewardPanel instance;

    public MpRewardRootObject mpRewardRootObject = new MpRewardRootObject();
    public MpRewardWinnersDataConfig[] mpWinnerDataConfig = new MpRewardWinnersDataConfig[0];

    public class MpRewardRootObject {
        public bool Success;
        public string Message;
        public List<MpRewardWinnersDataConfig> Data;
    }

    private void Awake() {
        instance = this;
        targetPositionTransform = transform;
    }

    public void deserialiseDataFormString(string dataString) {
        mpRewardRootObject = JsonReader.Deserialize<MpRewardRootObject>(dataString);
        mpWinnerDataConfig = mpRewardRootObject.Data != null ? mpRewardRootObject.Data.ToArray() : new MpRewardWinnersDataConfig[0];
    }

    // the prize images of the daily, weekly and monthly leaderboards
    public void deserialiseLeaderBoardDataFormString(string dataString) {
        MpRewardRootObject rewards = JsonReader.Deserialize<MpRewardRootObject>(dataString);
        if(!rewards.Success || rewards.Data == null)
            return;
        foreach(MpRewardWinnersDataConfig reward in rewards.Data) {
            if(reward.frequency == "Daily")
                RewardsUrl.dailyRewardImageStr = reward.giftimage;
            else if(reward.frequency == "Weekly")
                RewardsUrl.weeklyRewardImageStr = reward.giftimage;
            else if(reward.frequency == "Monthly")
                RewardsUrl.monthlyRewardImageStr = reward.giftimage;
        }
    }

    public void MpRewardObserverCallback(MpRewardWinnersDataConfig campaign) {
        if(!instantiateOnlyOnce) {
            Instantiate(mpRewardPanelPrefab, targetPositionTransform, false);
            instantiateOnlyOnce = true;
        }
        MpRewardPanelScreen.instance.show(campaign);
    }
}
