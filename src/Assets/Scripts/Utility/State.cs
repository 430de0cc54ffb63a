using UnityEngine;

[System.Serializable]
public class State{
	private bool _b;
	public bool b {
		get { return _b; }
		set {
			_b = value;
			// Setting false also zeroes the timer; setting true keeps it.
			if (!value) {	// if b is false
				t = 0;
			}
		}
	}
	public float t; // time
	public void setZero() {
		b = false;
		t = 0;
	}
}
