/*
 * Highlights a pitch-zone image while the BounceAt marker lies inside it. Each frame, Update
 * compares the image's world corners with the marker position. When the marker is inside, it uses
 * the brighter alpha and copies the zone's child label into displayPositionTo. Tutorial alphas
 * apply while the tutorial's bounce-selection panel is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class PitchMarkingAnimateAlpha : MonoBehaviour
{
	private Image i;

	public float highLightAlpha;

	public float normalAlpha;

	public float FTUE_highLightAlpha;

	public float FTUE_normalAlpha;

	private Transform bounceat;

	public Text positionInfo;

	public Text displayPositionTo;

	private void Start()
	{
		i = GetComponent<Image>();
		Color color = i.color;
		color.a = normalAlpha;
		i.color = color;
		bounceat = BounceAt.bt.transform;
		// Replaces any inspector value with the first Text among this object's children.
		positionInfo = GetComponentInChildren<Text>();
	}

	public void changeAlpha(float a)
	{
		Color color = i.color;
		color.a = a;
		i.color = color;
	}

	private void Update()
	{
		Vector3[] array = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(array);
		Vector3 zero = Vector3.zero;
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = bounceat.transform.position - array[i];
			array[i].y = 0f;
			// Only the signs of the x and z offsets are kept. Inside the rect, two corners give +1
			// and two give -1 on each axis, so the sum is zero; outside on one side, the x or z
			// sum reaches ±4.
			array[i].x = ((!(array[i].x > 0f)) ? (-1) : 1);
			array[i].z = ((!(array[i].z > 0f)) ? (-1) : 1);
			zero += array[i];
		}
		if (zero.magnitude < 0.05f)
		{
			if (TutorialManager.instance.bouncePositionSelectionInfo.activeSelf)
			{
				changeAlpha(FTUE_highLightAlpha);
			}
			else
			{
				changeAlpha(highLightAlpha);
			}
			displayPositionTo.text = " " + positionInfo.text;
		}
		else if (TutorialManager.instance.bouncePositionSelectionInfo.activeSelf)
		{
			changeAlpha(FTUE_normalAlpha);
		}
		else
		{
			changeAlpha(normalAlpha);
		}
	}
}
