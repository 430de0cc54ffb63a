/*
 * Shows one batsman row with name, country, batting hand and a role icon, and keeps the PlayerInfo
 * so showInfo can open a stats dialog for that player.
 */
using UnityEngine;
using UnityEngine.UI;

public class ROLBatsmanItem : MonoBehaviour {

    public Text playerName, playerCountry, playerStyle;
    public Image abilityImage;
    public Sprite allRounder;
    public Sprite batting;
    public Sprite bowling;
    public Sprite wicketKeeperBatsman;
    public Sprite wicketKeeper;
    public PlayerInfo playerInfo;

    public void setData(PlayerInfo playerData)
    {
        playerInfo = playerData;
        playerName.text = playerData.name;
        // Renames the parent row object to the player's name.
        transform.parent.gameObject.name = playerData.name;
        playerCountry.text = playerData.country;
        if (playerData.isRightHanded)
            playerStyle.text = "RHB";
        else
            playerStyle.text = "LHB";
        // Role matching is exact and case-sensitive. Any other role leaves whatever sprite the
        // image already had.
        if (playerInfo.role == "BATSMAN")
        {
            abilityImage.sprite = batting;
        }
        else if (playerInfo.role == "BOWLER")
        {
            abilityImage.sprite = bowling;
        }
        else if (playerInfo.role == "ALL_ROUNDER")
        {
            abilityImage.sprite = allRounder;
        }
        else if (playerInfo.role == "KEEPER")
        {
            abilityImage.sprite = wicketKeeper;
        }
    }

    public void showInfo()
    {
        InstantiatePlayerStatsDialog.instance.InstantiatePrefab().show(playerInfo);
    }
}
