/*
 * Builds a list of rows by cloning a hidden template under a parent. It keeps separate lists of
 * each row's text, image, button and filter parts, and callers fill row i through the set methods
 * by index. instantiateElements must run before the setters, and destroyElements removes the
 * clones and empties every list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class DynamicTable : MonoBehaviour
{
	public DynamicRow itemN1;
	public Transform parent;
	public List<DynamicRow> dynamicRow;
	public List<TextRow> texts;
	public List<ImageRow> images;
	public List<ButtonRow> buttonRow;
	public List<FilterRow> filterRow;

	/// <summary>
	/// texts gains entries only from rows with a non-null TextRow, so index i matches clone i only
	/// when every clone has one.
	/// </summary>
	public void setTexts (int rowIndex, params string[] texts)
	{
		this.texts [rowIndex].setTexts (texts);
	}

	public void setImages (int rowIndex, params Sprite[] images)
	{
		this.images [rowIndex].setImages (images);
	}

	public void setButtonRow (int rowIndex, params UnityAction[] listeners)
	{
		this.buttonRow [rowIndex].setListeners (listeners);
	}

	public void setFilterRow (int rowIndex, params string[] filterTexts)
	{
		this.filterRow [rowIndex].setFilterTexts (filterTexts);
	}

	public void addChilds (List<TextRow> texts, List<ImageRow> images, List<ButtonRow> buttonRow, List<FilterRow> filterRow)
	{
		if (texts != null) {
			this.texts.AddRange (texts);
		}

		if (images != null) {
			this.images.AddRange (images);
		}

		if (buttonRow != null) {
			this.buttonRow.AddRange (buttonRow);
		}

		if (filterRow != null) {
			this.filterRow.AddRange (filterRow);
		}
	}

	public void addChild (TextRow textRow, ImageRow imageRow, ButtonRow buttonRow, FilterRow filterRow)
	{
		if (textRow != null) {
			texts.Add (textRow);
		}

		if (imageRow != null) {
			images.Add (imageRow);
		}

		if (buttonRow != null) {
			this.buttonRow.Add (buttonRow);
		}

		if (filterRow != null) {
			this.filterRow.Add (filterRow);
		}
	}

	public void clearAll ()
	{
		texts.Clear ();
		images.Clear ();
		buttonRow.Clear ();
		filterRow.Clear ();
	}

	public void destroyElements ()
	{
		clearAll ();
		for (int i = 0; i < dynamicRow.Count; i++) {
			Destroy (dynamicRow [i].gameObject);
			DestroyImmediate (dynamicRow [i]);
		}
		dynamicRow.Clear ();
	}

	public void instantiateElements (int count)
	{		
		// Reserves eight transforms per row, so 10 rows reserve 80.
		parent.hierarchyCapacity = count * 8;
		clearAll ();
		// Existing clones stay in the scene; only the list is emptied, so call destroyElements
		// first to remove old rows.
		dynamicRow.Clear ();

		// The template is hidden before cloning, so each clone starts inactive and is switched on
		// individually while the template stays hidden.
		itemN1.gameObject.SetActive (false);
		for (int i = 0; i < count; i++) {

			DynamicRow dr = GameObject.Instantiate (itemN1.transform, parent).GetComponent<DynamicRow> ();
			dr.gameObject.name = "dn : " + i;
			dr.gameObject.SetActive (true);
			dynamicRow.Add (dr);
			addChild (dr.textRow, dr.imageRow, dr.buttonRow, dr.filterRow);
		}
	}

}
