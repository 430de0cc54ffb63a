using UnityEngine;
using UnityEngine.UI;

//The team strategy screen's field radar: shows a field plan, one marker (child of radarOrigin) per fielder
public class FieldViewMainMenu : MonoBehaviour
{
	public static FieldViewMainMenu instance;
	public CanvasGroup radarRootCanvasG;
	public Transform radarOrigin;
	public Text fieldName;
	//radar units per metre of the ground
	public float radarSizeByGroundSize = 2;

	void Awake ()
	{
		instance = this;
	}

	public void showFieldRadar (int index)
	{
		FieldArrangement arrangement = FieldManagerMainMenu.fm.fieldArrangements [index];
		fieldName.text = arrangement.arrangementName.ToUpper ();
		for (int i = 0; i < arrangement.fieldPositions.Length && i < radarOrigin.childCount; i++) {
			Vector3 position = arrangement.fieldPositions [i].transform.position;
			radarOrigin.GetChild (i).localPosition = new Vector3 (position.x, position.z, 0) * radarSizeByGroundSize;
		}
		radarRootCanvasG.alpha = 1;
		radarRootCanvasG.blocksRaycasts = true;
	}

	public void hideFieldRadar ()
	{
		radarRootCanvasG.alpha = 0;
		radarRootCanvasG.blocksRaycasts = false;
	}
}
