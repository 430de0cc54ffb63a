/*
 * Publishes the most recently awoken instance through a static field so other scripts can reach
 * it.
 */
using UnityEngine;

public class PullBounceBosition : MonoBehaviour {

    public static PullBounceBosition instance;
    void Awake()
    {
        instance = this;
    }
}
