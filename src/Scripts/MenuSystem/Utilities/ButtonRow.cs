/*
 * Replaces each button's click handlers with the listener at the same index; at least one listener
 * is needed per button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonRow : MonoBehaviour
{
	public Button[] buttons;

	public void setListeners (params UnityAction[] listeners)
	{
		for (int i = 0; i < buttons.Length; i++) {
			buttons [i].onClick.RemoveAllListeners ();
			buttons [i].onClick.AddListener (listeners [i]);
		}
	}
}
