// Part of the Unity engine stand-in: UI Selectable, Button (onClick runs its listeners when the button takes the press: interactable, no overlay over it), Slider (value clamped, onValueChanged), InputField (text, onValueChanged, onEndEdit).
using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		Image img;
		public bool interactable { get; set; } = true;
		public Image image { get => img != null ? img : (img = GetComponent<Image>()); set => img = value; }
	}
	public class Button : Selectable
	{
		[System.Serializable] public class ButtonClickedEvent : UnityEvent
		{
			internal Button button;
			public new void Invoke() { if (button == null || button.interactable && !button.Covered()) base.Invoke(); }
		}
		ButtonClickedEvent click;
		public ButtonClickedEvent onClick { get => click ??= new ButtonClickedEvent { button = this }; set => click = value; }

		// as Unity's event system hands a tap to the topmost graphic under it: a shown raycast target stretched over the
		// whole of a parent, later among its children than the button or the button's parent there (an overlay), takes it
		bool Covered()
		{
			for (var t = transform; t.parent != null; t = t.parent)
				for (int i = t.GetSiblingIndex() + 1; i < t.parent.childCount; i++)
				{
					var o = t.parent.GetChild(i);
					var g = o.GetComponent<Graphic>();
					if (o is RectTransform r && r.anchorMin == Vector2.zero && r.anchorMax == new Vector2(1, 1) && g != null && g.raycastTarget && g.isActiveAndEnabled) return true;
				}
			return false;
		}
	}
	public class Slider : Selectable
	{
		[System.Serializable] public class SliderEvent : UnityEvent<float> { }
		float v;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float value
		{
			get => v;
			set { float c = Mathf.Clamp(value, minValue, maxValue); if (c != v) { v = c; onValueChanged.Invoke(c); } }
		}
	}
	public class InputField : Selectable
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		[System.Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[System.Serializable] public class SubmitEvent : UnityEvent<string> { }
		string t = "";
		public ContentType contentType { get; set; }
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public string text { get => t; set { value ??= ""; if (value != t) { t = value; onValueChanged.Invoke(value); } } }
	}
}
