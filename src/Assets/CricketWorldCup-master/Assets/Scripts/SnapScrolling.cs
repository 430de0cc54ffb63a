using UnityEngine;

//A horizontal row of pans (the tournament cards) made from one prefab; the row moves one pan at a time
public class SnapScrolling : MonoBehaviour
{
	public static SnapScrolling instance;
	public GameObject panPrefab;
	public int panOffset = 250;
	public int selectedPanID;

	private GameObject[] instPans = new GameObject[0];
	private Vector3 startPosition;

	void Awake ()
	{
		instance = this;
		startPosition = transform.localPosition;
	}

	public void generateView (int panCount)
	{
		ClearOldElement ();
		instPans = new GameObject[panCount];
		for (int i = 0; i < panCount; i++) {
			instPans [i] = Instantiate (panPrefab, transform, false);
			instPans [i].transform.localPosition = new Vector3 (i * panOffset, 0, 0);
		}
		selectedPanID = 0;
		transform.localPosition = startPosition;
	}

	public GameObject[] getScrollItems ()
	{
		return instPans;
	}

	public void ClearOldElement ()
	{
		for (int i = 0; i < transform.childCount; i++)
			Destroy (transform.GetChild (i).gameObject);
		instPans = new GameObject[0];
	}

	public void nextElement (float step)
	{
		if (selectedPanID < instPans.Length - 1) {
			selectedPanID++;
			transform.localPosition += new Vector3 (step, 0, 0);
		}
	}

	public void previousElement (float step)
	{
		if (selectedPanID > 0) {
			selectedPanID--;
			transform.localPosition += new Vector3 (step, 0, 0);
		}
	}
}
