/*
 * Spins this object about axis at speed degrees per second, scaled by frame time so the rate does
 * not depend on frame rate.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour {

    public Vector3 axis;
    public float speed;
    void Update() {
        transform.Rotate(axis, speed * Time.deltaTime);
    }
}
