/*
 * Fills one leaderboard row with a team's rank, prize, played, win, lose and tie counts, nrr and
 * points. When noShow is set, the prize and every statistic become a dash, while the rank, team
 * name and logo are still shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MPLeaderBoardItem : MonoBehaviour {

    public Leaderboard leaderboardData;

    [HeaderAttribute("Texts")]
    public Text srNumberText;
    public Text rewardText;
    public Text nameText;
    public Text playedText;
    public Text winText;
    public Text loseText;
    public Text tieText;
    public Text nrrText;
    public Text poinstText;

    [HeaderAttribute("Images")]
    public Image teamLogo;

    public void setData(int index, Leaderboard leaderboardData, int winningAmount, string teamName, Sprite logo, bool noShow) {
        if(!noShow) {
            this.leaderboardData = leaderboardData;
            srNumberText.text = index.ToString();
            rewardText.text = winningAmount.ToString();
            playedText.text = leaderboardData.played.ToString();
            winText.text = leaderboardData.win.ToString();
            loseText.text = leaderboardData.lose.ToString();
            tieText.text = leaderboardData.tie.ToString();
            // F2 formats with two decimals; for example 1.234 becomes "1.23".
            nrrText.text = leaderboardData.nrr.ToString("F2");
            poinstText.text = leaderboardData.points.ToString();
            // ToUpper is called on teamName in both branches, so a null name throws a
            // NullReferenceException.
            nameText.text = teamName.ToUpper();
            teamLogo.sprite = logo;
        } else {
            // The data is stored even when it is hidden, so leaderboardData holds the last row
            // passed in by either branch.
            this.leaderboardData = leaderboardData;
            srNumberText.text = index.ToString();
            rewardText.text = "-";
            playedText.text = "-";
            winText.text = "-";
            loseText.text = "-";
            tieText.text = "-";
            nrrText.text = "-";
            poinstText.text = "-";
            nameText.text = teamName.ToUpper();
            teamLogo.sprite = logo;
        }
    }
}
