/*
 * Lets a list row be dragged to a new slot in its ReOrderableList by swapping places with rows of
 * the same type that the pointer passes over. During a drag, the list's layout group and the
 * dragged row's raycasts are off, so the rows underneath receive pointer-enter events. Each swap
 * updates the list's shared slot positions and sibling index. Release applies that sibling index
 * and turns the layout back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MultiplayerCore;

public class ROLDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler
{
	public enum Area
	{
		left,
		right
	};

	public static GameObject itemBeingDragged;
	public string type;
	public Image[] rayCastsImages;

	Vector3 startPosition;
	ReOrderableList ROL;
	float zOffset;
	public int uiIndex;
    public GameObject selectedIdentifier;
	void Start()
	{
		var type = ROLDragHandler.Area.left;
		ROL = GetComponentInParent<ReOrderableList>();
	}

	#region IBeginDragHandler implementation

	public void OnBeginDrag(PointerEventData eventData)
	{
		itemBeingDragged = gameObject;
		startPosition = transform.position;
		// Without this, the dragged row would block OnPointerEnter on the rows beneath it.
		transform.GetComponent<Image>().raycastTarget = false;
		ROL.dragStartSlotPosition = itemBeingDragged.transform.localPosition;
		ROL.dragEndSlotPosition = itemBeingDragged.transform.localPosition;
		transform.localScale = new Vector3(1, 0.95f, 1);

		// The layout group is off during the drag so the localPosition assignments below are not
		// overwritten.
		if (ROL.verticalLayoutGroup.enabled)
			ROL.verticalLayoutGroup.enabled = false;

		foreach (Image im in rayCastsImages)
		{
			im.raycastTarget = false;
		}

		transform.GetComponentInChildren<Image>().color = Color.gray;

        selectedIdentifier.SetActive(true);
	}

	#endregion

	#region IDragHandler implementation

	public void OnDrag(PointerEventData eventData)
	{
		// The row snaps to the current target slot instead of following the pointer.
		transform.localPosition = ROL.dragEndSlotPosition;
	}

	#endregion

	#region IEndDragHandler implementation

	public void OnEndDrag(PointerEventData eventData)
	{
		itemBeingDragged = null;
		transform.SetParent(ROL.verticalLayoutTransform);
		transform.localPosition = ROL.dragEndSlotPosition;
		transform.localScale = Vector3.one;
		transform.GetComponent<Image>().raycastTarget = true;
		// Once the layout group is re-enabled, rows are laid out by sibling index, so the
		// siblingIndex from the last swap decides the final slot.
		transform.SetSiblingIndex(ROL.siblingIndex);
		uiIndex = ROL.siblingIndex;
		foreach (Image im in rayCastsImages)
		{
			im.raycastTarget = true;
		}

		transform.GetComponentInChildren<Image>().color = Color.white;

        selectedIdentifier.SetActive(false);
		ROL.verticalLayoutGroup.enabled = true;

		if (!MpMainMenuFTUE.instance.mpTSBatsman_OnlyOnce)
		{
			MpMainMenuFTUE.instance.batsmanReorderingDone ();
			MpMainMenuFTUE.instance.mpTSBatsman_OnlyOnce = true;
		}
	}

	#endregion

	#region IPointerEnterHandler implementation

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (itemBeingDragged != null) {

			var dragHandler = base.gameObject.GetComponent<ROLDragHandler>();
			var dragHandlerItem = itemBeingDragged.GetComponent<ROLDragHandler>();
			int tempSiblingIndex = 0;
			// Net effect, for a dragged row at uiIndex 2 entering row 4: row 4 moves to the drag
			// start slot and takes index 2, and the dragged row takes index 4. Both the start and
			// end slots become row 4's old position, so the next swap sends its row there.
			if (dragHandlerItem.type == dragHandler.type) {

				tempSiblingIndex = dragHandler.uiIndex;
				dragHandler.uiIndex = dragHandlerItem.uiIndex;
				dragHandlerItem.uiIndex = tempSiblingIndex;
				ROL.dragEndSlotPosition = dragHandler.transform.localPosition;
				ROL.siblingIndex = dragHandler.uiIndex;

				if (itemBeingDragged != null) {
					tempPosition = dragHandler.transform.localPosition;
					dragHandler.transform.localPosition = ROL.dragStartSlotPosition;
					dragHandler.uiIndex = uiIndex;
					ROL.dragStartSlotPosition = tempPosition;
					ROL.siblingIndex = tempSiblingIndex;
				}
			}
		}
	}

	Vector3 tempPosition;
	#endregion
}
