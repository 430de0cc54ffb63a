using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//a row of option buttons (overs, difficulty, bet) made from a template; one is selected at a time
public class HorizontalButtonsLayout : MonoBehaviour
{
	public Button buttonTemplate;
	public Color selectedColor = Color.white;
	public Color normalColor = Color.gray;
	public int selectedIndex;

	private List<Button> buttons = new List<Button> ();
	private UnityAction<int> onSelect;

	public int childCount {
		get { return buttons.Count; }
	}

	public void setLayout (int count, UnityAction<int> onSelect)
	{
		this.onSelect = onSelect;
		foreach (Button b in buttons) {
			Destroy (b.gameObject);
		}
		buttons.Clear ();
		buttonTemplate.gameObject.SetActive (false);
		for (int i = 0; i < count; i++) {
			Button b = Instantiate (buttonTemplate.gameObject, transform).GetComponent<Button> ();
			b.gameObject.SetActive (true);
			int index = i;
			b.onClick.AddListener (() => ButtonClick (index));
			buttons.Add (b);
		}
	}

	public void setText (int index, string text)
	{
		buttons [index].GetComponentInChildren<Text> ().text = text;
	}

	public void ButtonClick (int index)
	{
		selectedIndex = index;
		for (int i = 0; i < buttons.Count; i++) {
			buttons [i].GetComponent<Image> ().color = i == index ? selectedColor : normalColor;
		}
		onSelect (index);
	}
}
