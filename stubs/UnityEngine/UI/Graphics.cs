// Part of the Unity engine stand-in: UI graphics (Graphic, Text, Image, RawImage) and the UnityEngine types beside them (CanvasGroup, Font, FontStyle, TextAnchor); they hold the values set on them, nothing is drawn.
using UnityEngine.EventSystems;
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Font : Object { }
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}
}
namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
	}
	public abstract class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		string t = "";
		public string text { get => t; set => t = value ?? ""; }
		public Font font { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
	}
	public class Image : MaskableGraphic
	{
		Sprite over;
		float fill = 1;
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get => over != null ? over : sprite; set => over = value; }
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}
	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}
}
