/*
 * Builds and holds the rows of one drag-reorderable list. It also holds the state its rows share
 * during a drag: the start and end slot positions and the sibling index that ROLDragHandler reads
 * and updates.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ReOrderableList : MonoBehaviour
{
	public static ReOrderableList instance;
	public Transform verticalLayoutTransform;
	public VerticalLayoutGroup verticalLayoutGroup;
	public GameObject listItemPrefab;
	public List<GameObject> listItems = new List<GameObject> ();

	public Vector3 dragStartSlotPosition;
	public Vector3 dragEndSlotPosition;

	public int siblingIndex,itemsCount;
	void Awake()
	{
		instance = this;
	}

	public void generateView(int itemsCount)
	{
		// Old rows are destroyed, which Unity applies at the end of the frame, and the list is
		// emptied before new rows are added.
		foreach (Transform child in transform) {
			Destroy (child.gameObject);
		}
		listItems.Clear ();
		for(int i=0;i<itemsCount;i++)
		{
			GameObject listItem = Instantiate(listItemPrefab);

			listItem.transform.parent = verticalLayoutTransform;
			listItem.transform.localPosition = Vector3.zero;
			listItem.transform.localScale = Vector3.one;
			listItem.name = "Item - "+(i+1);
			listItems.Add(listItem);

			// Each row starts with uiIndex equal to its creation order, and drag swaps update it
			// later.
			listItem.GetComponent<ROLDragHandler>().uiIndex = i;
		}
	}

	/// <summary>
	/// Appends rows without clearing, without setting uiIndex, and with names numbered again from
	/// 1.
	/// </summary>
	public void instantiateElement(int itemsCount)
	{
		for(int i=0;i<itemsCount;i++)
		{
			GameObject listItem = Instantiate(listItemPrefab);

			listItem.transform.parent = verticalLayoutTransform;
			listItem.transform.localPosition = Vector3.zero;
			listItem.transform.localScale = Vector3.one;
			listItem.name = "Item - "+(i+1);
			listItems.Add(listItem);
		}
	}

	public void Start()
	{
	}
}
