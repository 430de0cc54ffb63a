using UnityEngine;

//The field plans (FieldArrangement children) that the menus' team strategy offers, as FieldManager holds them in the match
public class FieldManagerMainMenu : MonoBehaviour
{
	public static FieldManagerMainMenu fm;
	public FieldArrangement[] fieldArrangements;

	void Awake ()
	{
		fieldArrangements = GetComponentsInChildren<FieldArrangement> ();
		fm = this;
	}
}
