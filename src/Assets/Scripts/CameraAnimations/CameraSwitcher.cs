using UnityEngine;

public class CameraSwitcher : MonoBehaviour
{
    public GameObject[] cameraList;
    private int activeIndex = 0;

    void Start()
    {
    }

    void Update()
    {
        // Each mouse release hides the current camera and shows the next, wrapping to index 0
        // after the last.
        if (Input.GetMouseButtonUp(0))
        {
            cameraList[activeIndex].SetActive(false);
            activeIndex++;
            if (activeIndex >= cameraList.Length)
            {
                activeIndex = 0;
            }
            cameraList[activeIndex].SetActive(true);
        }
    }
}
