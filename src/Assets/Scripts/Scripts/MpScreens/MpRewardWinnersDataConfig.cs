using System;

// A leaderboard campaign the user won (rewards module's answer, JsonFx): the campaign, its frequency, its gift image, and whether it was claimed.
[Serializable]
public class MpRewardWinnersDataConfig
{
	public int campaignid;
	public string frequency;
	public string giftimage;
	public bool isclaimed;
}
