/*
 * Describes one named fielding layout that can be serialized at runtime; Awake replaces
 * fieldPositions with every FieldPosition found on this object and its active children.
 */
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[RuntimeSerializable (typeof(MonoBehaviour), true, false)]
public class FieldArrangement : MonoBehaviour
{
	public string arrangementName;
	public FieldPosition[] fieldPositions;
	public string[] directions;
	public string[] bowlerTypeCanBowl;
	public int index;
	public string[] matchType;
	void Awake()
	{
		fieldPositions = GetComponentsInChildren<FieldPosition>();
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}
}
