using UnityEngine;

//one fielder's place in a FieldArrangement (a child object of it) and the fielder standing there
public class FieldPosition : MonoBehaviour
{
	public PositionName positionName;
	public Player player;

	public Vector3 position {
		get { return transform.position; }
	}

	public bool isNormal () { return positionName == PositionName.NORMAL; }
	public bool isSlip () { return positionName == PositionName.SLIP1 || positionName == PositionName.SLIP2 || positionName == PositionName.SLIP3; }
	public bool isPoint () { return positionName == PositionName.POINT; }
	public bool isCover () { return positionName == PositionName.COVER; }
	public bool isCustom () { return positionName == PositionName.CUSTOM; }
}
