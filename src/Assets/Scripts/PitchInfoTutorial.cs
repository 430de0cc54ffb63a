/*
 * Frames a tutorial highlight around an arrow object: showing activates the arrow and fits a holed
 * UI sprite over the area around it, and hiding deactivates the arrow.
 */
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
public class PitchInfoTutorial : MonoBehaviour
{
    public RectTransform holedSpriteRectTransform;
    public GameObject arrow;
    public Camera cam;

    public static PitchInfoTutorial instance;

    public void Awake()
    {
        instance = this;
    }
    public Vector3 worldPointToViewPort(Vector3 v)
    {
        return CamManager.cm.currentMainCamera.WorldToViewportPoint(v);
    }
    public void OnShow()
    {
        arrow.SetActive(true);

        // Corners of a box 2 units wide in x and 4 deep in z around the arrow: an arrow at
        // (0,0,10) gives (-1,0,8) and (1,0,12).
        Vector3 min = arrow.transform.position - new Vector3(1.0f, 0.0f, 2.0f);
        Vector3 max = arrow.transform.position + new Vector3(1.0f, 0.0f, 2.0f);

        min = worldPointToViewPort(min);
        max = worldPointToViewPort(max);

        // Viewport values run 0 to 1 across the screen, matching anchor space; the depth component
        // is dropped in the conversion to anchors.
        holedSpriteRectTransform.anchorMax = max;
        holedSpriteRectTransform.anchorMin = min;
    }

    public void OnHide()
    {
        arrow.SetActive(false);
    }
}
