/*
 * Finds logo sprites in the Resources folder Logos. getLogo first tries the last sprite it loaded
 * singly, then the array cached by getLogos, then loads by name and caches the result.
 * getLogoNames returns null until getLogos has run.
 */
using UnityEngine;
public class LogoUtil 
{
	public static Sprite[] allLogos;
	public static Sprite logo;

	public static Sprite[] getLogos()
	{
		allLogos = Resources.LoadAll<Sprite>("Logos/");
		return allLogos;
	}

	public static string[] getLogoNames()
	{
		string[] logoNames = null;
		if(allLogos != null)
		{
			logoNames = new string[allLogos.Length];
			for(int i=0;i<allLogos.Length;i++)
			{
				logoNames[i] = allLogos[i].name;
			}
		}
		return logoNames;
	}

	public static Sprite getLogo(string logoSpriteName)	
	{
        if (logoSpriteName == "logoSpriteName")
        {
            Debug.Log("THIS SHOULD NOT BE REACHED");
        }

        if (logo != null && logo.name == logoSpriteName)
        {
            return logo;
        }
        if (allLogos != null)
        {
            for (int i = 0; i < allLogos.Length; i++)
            {
                if (allLogos[i] != null && allLogos[i].name == logoSpriteName)
                {
                    return allLogos[i];
                }
            }
        }

        // A name that is not found yields null, which also replaces the cached sprite.
        logo = Resources.Load<Sprite>("Logos/" + logoSpriteName);
        return logo;
    }
}
