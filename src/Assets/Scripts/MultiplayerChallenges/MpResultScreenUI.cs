/*
 * Fills the result panel of a multiplayer challenge match. The string overload shows placeholder
 * text and remembers the winner image as the fallback texture. The challenge overload fills names,
 * rewards and headline from the receiver's match result, and both decide whether the home button
 * or the loading indicator shows. setUserImage puts the platform user's avatar into the local
 * player's slot when one is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MpResultScreenUI : MonoBehaviour
{
    public Text miniStatus1;
    public Text miniStatus2;
    public Text winStatus;
    public Text winnerName;
    public Text loserName;
    public Text winAmount;
    public Text loseAmount;
    public RawImage winnerImage,loserImage;
    /// <summary>
    /// Remembers which image's texture serves as the fallback avatar. Only the placeholder overload
    /// assigns it.
    /// </summary>
    private RawImage localImage;
    public GameObject homeButton, loadingGO;

    public void show(string msg, bool showHomeButton)
    {
        winStatus.text = "FETCHING...";
        winnerName.text = "...";
        loserName.text = "...";
        winAmount.text = "...";
        loseAmount.text = "...";
        miniStatus1.text = "...";
        miniStatus2.text = "...";
        // Captures the winner image so setUserImage can reuse its current texture when no social
        // avatar is loaded.
        localImage = winnerImage;


        if (showHomeButton)
        {
            homeButton.SetActive(true);
            loadingGO.SetActive(false);
        }
        else { 
            homeButton.SetActive(false);
            loadingGO.SetActive(true);
        }
    }

    public void show(MpChallenge data, bool showHomeButton)
    {
        
        miniStatus1.text = "WIN";
        miniStatus2.text = "LOSE";
        if (showHomeButton)
        {
            homeButton.SetActive(true);
            loadingGO.SetActive(false);
        }
        else
        {
            homeButton.SetActive(false);
            loadingGO.SetActive(true);
        }
        // The local player is the receiver. On "lose" the sender takes the winner slot, and the
        // player's avatar goes in the loser image.
        if (data.c_receiver.challenge_match.result == "lose")
        {
            winStatus.text = "YOU LOSE";
            winnerName.text = data.c_sender.team_name;
            loserName.text = data.c_receiver.team_name;
            winAmount.text = data.c_sender.reward.ToString();
            loseAmount.text = data.c_receiver.reward.ToString();
            setUserImage(loserImage);
        }
        else if(data.c_receiver.challenge_match.result == "won")
        {
            winStatus.text = "YOU WON";
            winnerName.text = data.c_receiver.team_name;
            loserName.text = data.c_sender.team_name;
            winAmount.text = data.c_receiver.reward.ToString();
            loseAmount.text = data.c_sender.reward.ToString();
            setUserImage(winnerImage);
        }
        else if (data.c_receiver.challenge_match.result == "tie")
        {
            // A tie keeps the receiver in the left slot and clears the WIN and LOSE labels, since
            // neither side won.
            winStatus.text = "MATCH DRAW";
            miniStatus1.text = string.Empty;
            miniStatus2.text = string.Empty;
            winnerName.text = data.c_receiver.team_name;
            loserName.text = data.c_sender.team_name;
            winAmount.text = data.c_receiver.reward.ToString();
            loseAmount.text = data.c_sender.reward.ToString();
            setUserImage(winnerImage);
        }
    }

    /// <summary>
    /// Uses the social platform's avatar when loaded. Otherwise it copies the texture from the
    /// image remembered by the placeholder overload.
    /// </summary>
    void setUserImage(RawImage image)
    {
        if (Social.localUser.image != null)
        {
            image.texture = Social.localUser.image;
        }
        else
        {
            image.texture = localImage.texture;
        }
    }
}
