// Part of the Unity engine stand-in: UI ScrollRect, layout groups, RectOffset and GraphicRaycaster (they hold the values set on them; no layout pass is run).
using UnityEngine.EventSystems;
namespace UnityEngine
{
	public class RectOffset
	{
		public int left, right, top, bottom;
	}
}
namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public bool inertia { get; set; } = true;
		public Vector2 velocity { get; set; }
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; }
	}
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
	}
	public class GraphicRaycaster : UIBehaviour { }
}
