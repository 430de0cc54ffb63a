/*
 * Draws a short open polyline in the object's local space with a LineRenderer, placing segments +
 * 1 points around an ellipse starting at 20 degrees. Start replaces any inspector values for
 * segments and radii before the points are built.
 */
using UnityEngine;

public enum CircleFillState{
	Empty,
	FillingIn,
	FillingOut,
	Full,
}

public class Circle : MonoBehaviour{
	public int segments;
	public float xradius;
	public float yradius;
	LineRenderer line;
	
	void Awake () {
	}

	void Start (){
		line = GetComponent<LineRenderer> ();
		segments = 2;
		xradius = 0.5f;
		yradius = 0.5f;
		line.SetVertexCount (segments + 1);
		line.useWorldSpace = false;
		CreatePoints ();
	}
	
	void CreatePoints (){			
		float x = 0;
		float y;
		float z = 0f;

		float angle = 20f;

		// With segments 2 and radius 0.5, the angles 20, 200 and 380 give (0.171, 0.470), (-0.171,
		// -0.470) and the first point again, a line across the diameter and back.
		for (int i = 0; i < (segments + 1); i++)
		{
			x = Mathf.Sin (Mathf.Deg2Rad * angle) * xradius;
			y = Mathf.Cos (Mathf.Deg2Rad * angle) * yradius;
			
			line.SetPosition (i,new Vector3(x,y,z) );
			angle += (360f / segments);
		}		
	}
}
