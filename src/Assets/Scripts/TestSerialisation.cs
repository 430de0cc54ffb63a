/*
 * Marks the component for VoxelBusters runtime serialization: check is serialized and isSerialise
 * is not. Start logs only when isSerialise is false. addCheckNumber adds a random 0 to 99 to
 * check, because the integer Random.Range excludes its upper bound.
 */
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[RuntimeSerializable(typeof(MonoBehaviour), true, false)]
public class TestSerialisation : MonoBehaviour {
    public static TestSerialisation instance;

    [NonRuntimeSerializedField]
    public bool isSerialise;

    [RuntimeSerializeField]
    public int check;
	// Use this for initialization
	void Awake () {
        // The first instance is kept, and later instances do not replace it.
        if(instance == null)
        {
            instance = this;
        }else
        {

        }
	}
	
	void Start () {
        if(isSerialise)
        {

        }else
        {
            Debug.Log("saving data ");
        }
	}

    public void addCheckNumber() {
        check = check + Random.Range(0, 100);
    }

    void Update()
    {
       
    }
}
