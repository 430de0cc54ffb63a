/*
 * One leaderboard row: setData writes a player's rank, handle and winnings into its three text
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class MpLeaderboardElement : MonoBehaviour
{
    //Texts
    [Header("Texts")]
    public Text rankeTxt;
    public Text nameTxt;
    public Text winningTxt;

    public void setData(LBPlayer data)
    {
        rankeTxt.text = data.rank.ToString();
        nameTxt.text = data.handle;
        winningTxt.text = data.winnings.ToString();
    }
}
