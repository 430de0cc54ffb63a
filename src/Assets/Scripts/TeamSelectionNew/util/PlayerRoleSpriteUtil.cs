/*
 * Maps a player role string to its sprite in Resources/PlayerRoleSprite, caching each of the four
 * known roles in its own static field after the first load. Any other string is logged and loaded
 * afresh on every call. getLogos loads the whole folder into allTypes, which getSprite never
 * reads.
 */
using UnityEngine;
public class PlayerRoleSpriteUtil 
{
	public const string BATSMAN = "BATSMAN", BOWLER = "BOWLER", KEEPER = "KEEPER", ALL_ROUNDER = "ALL_ROUNDER";
    public static Sprite BATSMAN_spr, BOWLER_spr, KEEPER_spr, ALL_ROUNDER_spr;
    public static Sprite[] allTypes;

    public static Sprite[] getLogos()
	{
		allTypes = Resources.LoadAll<Sprite>("PlayerRoleSprite/");
		return allTypes;
	}


    public static Sprite getSprite(string playerRole)
    {
        switch (playerRole)
        {
            case BATSMAN:
                // The check repeats while the field is null, so a missing asset is looked up again
                // on each call.
                if (BATSMAN_spr == null)
                {
                    BATSMAN_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return BATSMAN_spr;


            case BOWLER:
                if (BOWLER_spr == null)
                {
                    BOWLER_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return BOWLER_spr;

            case KEEPER:
                if (KEEPER_spr == null)
                {
                    KEEPER_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return KEEPER_spr;

            case ALL_ROUNDER:
                if (ALL_ROUNDER_spr == null)
                {
                    ALL_ROUNDER_spr = Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
                }
                return ALL_ROUNDER_spr;

            default:
                Debug.Log("NOT A PLAYER ROLE " + playerRole);
                break;
        }

       
        return Resources.Load<Sprite>("PlayerRoleSprite/" + playerRole);
    }
}
