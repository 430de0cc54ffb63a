using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//Pages a horizontal scroll view (the test match scorecard's two innings): a drag ends on the nearest page,
//previous/next turn the page, and onDragEndCallback tells which page (onScreen) is shown
public class ScrollAutoAdjust : MonoBehaviour, IEndDragHandler
{
	public ScrollRect scrollRect;
	public int pages = 2;
	public int onScreen;
	public UnityEvent onDragEndCallback = new UnityEvent ();

	public void OnEndDrag (PointerEventData eventData)
	{
		show (Mathf.RoundToInt (scrollRect.horizontalNormalizedPosition * (pages - 1)));
	}

	public void previous ()
	{
		show (onScreen - 1);
	}

	public void next ()
	{
		show (onScreen + 1);
	}

	void show (int page)
	{
		onScreen = Mathf.Clamp (page, 0, pages - 1);
		scrollRect.horizontalNormalizedPosition = pages > 1 ? (float)onScreen / (pages - 1) : 0;
		onDragEndCallback.Invoke ();
	}
}
