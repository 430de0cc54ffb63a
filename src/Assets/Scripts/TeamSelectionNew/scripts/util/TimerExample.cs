/*
 * Plain class, not a MonoBehaviour, whose OnEnable and OnDisable methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimerExample {
	
    public void OnEnable()
    {
    }

    public void OnDisable()
    {

    }
}
