using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//the Hawk-Eye panel: the bowler's name and one element per ball of the last over (its speed, in the colour of its trail)
public class HawkeyePanel : MonoBehaviour {
	public Text bowlerName;
	public HawkeyeLayoutElement[] elements;

	public void showPanel (bool show) {
		gameObject.SetActive (show);
	}

	public void populate (List<BallChar> balls, string bowler, Material[] trailMaterials) {
		bowlerName.text = bowler;
		for (int i = 0; i < elements.Length; i++) {
			if (i < balls.Count) {
				elements [i].setData ((balls [i].speed * 3.6f).ToString ("F1") + " KMPH", trailMaterials [i].color);
				elements [i].hideSpeed ();
			} else {
				elements [i].hide ();
			}
		}
	}

	//the ball's trail starts: show its speed
	public void showSpeed (int ballIndex) {
		if (ballIndex < elements.Length)
			elements [ballIndex].showSpeed ();
	}
}
