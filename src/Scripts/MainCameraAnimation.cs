using UnityEngine;

//before each ball the gameplay camera glides from a wide view into its place behind the bowler; play waits until it is done
public class MainCameraAnimation : MonoBehaviour
{
    public static MainCameraAnimation instance;
    public Vector3 startOffset = new Vector3(0, 6, -12);
    public float duration = 1.5f;
    public bool isPlaying;

    Transform cam;
    Vector3 restPosition;
    Quaternion restRotation;
    float restFieldOfView;
    float t;

    void Awake()
    {
        instance = this;
    }

    //the camera's own place, taken the first time it is needed
    void init()
    {
        if (cam != null)
            return;
        cam = CamManager.cm.gamePlayCam;
        restPosition = cam.localPosition;
        restRotation = cam.localRotation;
        restFieldOfView = cam.GetComponent<Camera>().fieldOfView;
    }

    public void startAnimation()
    {
        init();
        t = 0;
        isPlaying = true;
        cam.localPosition = restPosition + startOffset;
    }

    void Update()
    {
        if (!isPlaying)
            return;
        t += Time.deltaTime;
        cam.localPosition = Vector3.Lerp(restPosition + startOffset, restPosition, Mathf.SmoothStep(0f, 1f, t / duration));
        if (t >= duration)
            ResetMainCameraConfigurations();
    }

    //back to the camera's own place (after the animation, or after the umpire's camera)
    public void ResetMainCameraConfigurations()
    {
        init();
        isPlaying = false;
        cam.localPosition = restPosition;
        cam.localRotation = restRotation;
        cam.GetComponent<Camera>().fieldOfView = restFieldOfView;
    }
}
