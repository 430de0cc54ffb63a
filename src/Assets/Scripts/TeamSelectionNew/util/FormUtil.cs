/*
 * Form values from -2 to 2 index these five-entry tables after adding two, so -1 gives BAD, 0
 * NEUTRAL and 1 GOOD; any other value throws.
 */
using UnityEngine;
public class FormUtil 
{

	public static string []forms = {string.Empty,"BAD","NEUTRAL","GOOD",string.Empty};
	public static Color [] formColors = {new Color32(255, 255, 255, 255),new Color32(252, 14, 14, 255),
		new Color32(14, 14, 110, 255),new Color32(9, 110, 30, 255),new Color32(255, 255, 255, 255)};
	public static string getForm(int i)
	{
		return forms[i+2];
	}

	public static Color getFormColor(int i)
	{
		return formColors[i+2];
	}
}
