/*
 * Tracks at most one finger on each half of the screen. The first touch to begin on the left half
 * claims finId1, and the first on the right claims finId2. Each slot is freed when that finger's
 * touch ends. Update feeds every current touch through processTouch each frame.
 */
using UnityEngine;

public class TestTouch : MonoBehaviour
{
    int finId1 = -1;
    int finId2 = -1;

    void Start()
    {
        // Without multi-touch enabled, only one touch is reported, so the second slot could never
        // be claimed alongside the first.
        Input.multiTouchEnabled = true;
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                processTouch(touch);
            }
        }
    }

    void processTouch(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            // A touch exactly on the integer midline counts as the left half.
            if (touch.position.x <= Screen.width / 2)
            {
                if (finId1 == -1)
                {
                    finId1 = touch.fingerId;
                }
            }
        }
        if (touch.phase == TouchPhase.Began)
        {
            if (touch.position.x > Screen.width / 2)
            {
                if (finId2 == -1)
                {
                    finId2 = touch.fingerId;
                }
            }
        }

        // Only the Ended phase frees a slot, and finId1 is checked first.
        if (touch.phase == TouchPhase.Ended)
        {
            if (touch.fingerId == finId1)
            {
                finId1 = -1;
            }
            else if (touch.fingerId == finId2)
            {
                finId2 = -1;
            }
        }
    }
}
