/*
 * Holds a fixed set of filter strings; testFilter reports whether any entry equals the given text
 * exactly.
 */
using UnityEngine;

public class FilterRow : MonoBehaviour
{
	public string[] filter;

	public void setFilterTexts (params string[] texts)
	{
		for (int i = 0; i < filter.Length; i++) {
			filter [i] = texts [i];
		}
	}

	public bool testFilter (string text)
	{
		for (int i = 0; i < filter.Length; i++) {
			if (filter [i] == text) {
				return true;
			}
		}
		return false;
	}

}
