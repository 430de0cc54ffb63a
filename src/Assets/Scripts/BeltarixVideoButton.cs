/*
 * A MonoBehaviour whose Start and Update are empty, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class BeltarixVideoButton : MonoBehaviour {

    void Start () {
    }

    void Update () {
    }
}
