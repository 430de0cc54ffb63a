using UnityEngine;
using UnityEngine.Events;

//A vertical list of items (teams) made from one prefab, one of them selected at a time; the up and down
//buttons move the selection and report it to the screen that made the list
public class SnappScrollingVertical : MonoBehaviour
{
	public GameObject itemPrefab;
	public RectTransform content;
	public float itemHeight = 100;
	public int selectedPanID;

	private GameObject[] items = new GameObject[0];
	private UnityAction<int> onSelected;
	private UnityAction<int> onHighlighted;

	public void generateView (int count, UnityAction<int> selected, UnityAction<int> highlighted)
	{
		onSelected = selected;
		onHighlighted = highlighted;
		items = new GameObject[count];
		for (int i = 0; i < count; i++) {
			items [i] = Instantiate (itemPrefab, content, false);
			items [i].transform.localPosition = new Vector3 (0, -i * itemHeight, 0);
		}
		selectedPanID = 0;
	}

	public GameObject[] getScrollItems ()
	{
		return items;
	}

	public void ClearOldElement ()
	{
		for (int i = 0; i < content.childCount; i++)
			Destroy (content.GetChild (i).gameObject);
		items = new GameObject[0];
	}

	public void selectedIDCallback ()
	{
		onSelected (selectedPanID);
	}

	//brings the selected item to the middle of the list
	public void tempAdjustments ()
	{
		content.localPosition = new Vector3 (content.localPosition.x, selectedPanID * itemHeight, content.localPosition.z);
		if (onHighlighted != null && selectedPanID < items.Length)
			onHighlighted (selectedPanID);
	}

	public void scrollUpBtn ()
	{
		select (selectedPanID - 1);
	}

	public void scrollDownBtn ()
	{
		select (selectedPanID + 1);
	}

	//at either end the list stays put and reports the end item, so that the screen's selection follows the list
	void select (int id)
	{
		selectedPanID = Mathf.Clamp (id, 0, items.Length - 1);
		tempAdjustments ();
		onSelected (selectedPanID);
	}
}
