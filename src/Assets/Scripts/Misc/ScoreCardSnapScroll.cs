using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


//SHOULD BE ATTACHED TO THE HORIZONTAL SCROLL RECT CONTROLLER
public class ScoreCardSnapScroll : MonoBehaviour
{
    [Header("Controllers")]

    [Range(1, 50)]
    public int panCount; // total pans in the scrollrect
    [Range(0, 500)]
    public int panOffset; // space between each panel
    [Range(0, 20)]
    public float snapSpeed; // snap speed
    [Range(0f, 10f)]
    public float scaleOffset; // scale when a panel is off the center
    [Range(1f, 20f)]
    public float scaleSpeed; // scale transition speed

    [Header("Other Objects")]

    public ScrollRect scrollRect; // main controller for the scroll panel
    public static ScoreCardSnapScroll instance;  
    
    public GameObject[] instPans; // panels in the scroll content
    private Vector2[] pansPos; // local pan local position
    private Vector2[] pansScale; // local pan scale

    private RectTransform contentRect; // the panel which hold all the pans

    private Vector2 contentVector; // to hold new Vector2 for smooth leap effect

    public int selectedPanID; // current snapped pan
    private bool isScrolling; // to check if we are scrolling the panel at the moment
    public GameObject[] getScrollItems()
    {
       return instPans;    
    }
    void Awake()
    {
   instance= this;
    }
    void Start()
    {
     

        contentRect = GetComponent<RectTransform>();
        // The inspector value is overwritten here, so the Range limit on panCount has no effect at
        // runtime.
        panCount = instPans.Length;
        // initialize vectors
        pansPos = new Vector2[panCount];
        pansScale = new Vector2[panCount];
        for (int i = 0; i < panCount; i++)
        {
            // local position
            pansPos[i] = instPans[i].transform.localPosition;

            Debug.LogError(instPans[i].transform.localPosition);
        }
    }

    // fixed update is smoother, we want smoothness
    void FixedUpdate()
    {
        // if we draged the panel out of its range then cancel the dragging
        if (contentRect.anchoredPosition.x >= pansPos[0].x && !isScrolling || contentRect.anchoredPosition.x <= pansPos[pansPos.Length - 1].x && !isScrolling)
            scrollRect.inertia = false;

        float nearestPos = float.MaxValue;
        // Scale equals panOffset * scaleOffset / distance, clamped to 0.5..1. With panOffset 300
        // and scaleOffset 1, a distance of 300 gives 1, 600 gives 0.5, and 0 gives infinity, which
        // clamps to 1.
        for (int i = 0; i < panCount; i++)
        {
            // distance between the center and this pan
            float distance = Mathf.Abs(contentRect.anchoredPosition.x - (pansPos[i].x));

            // if this pan is the closest one to the center then highlight it
            if (distance < nearestPos)
            {
                nearestPos = distance;
                selectedPanID = i;
            }

            // get scale of the pan according its distance to the center of content panel
            float scale = Mathf.Clamp(1 / (distance / panOffset) * scaleOffset, 0.5f, 1f);

            // smooth scale transition
            pansScale[i].x = Mathf.SmoothStep(instPans[i].transform.localScale.x, scale, scaleSpeed * Time.fixedDeltaTime);
            // t = scaleSpeed * fixedDeltaTime, for example 5 * 0.02 = 0.1. Each step eases part of
            // the way toward the target instead of taking a fixed time.
            pansScale[i].y = Mathf.SmoothStep(instPans[i].transform.localScale.y, scale, scaleSpeed * Time.fixedDeltaTime);
            instPans[i].transform.localScale = pansScale[i];
        }


        // check if we let the panel go (we relased touch or mouse button)
        float scrollVelocity = Mathf.Abs(scrollRect.velocity.x);
        // Below 400 units per second with no drag in progress, inertia is cut so the snap below
        // can take over.
        if (scrollVelocity < 400 && !isScrolling) scrollRect.inertia = false;

        // stop snapping if we are under effect of inertia
        if (isScrolling || scrollVelocity > 400) return;

        // lerping effect
        contentVector.x = Mathf.SmoothStep(contentRect.anchoredPosition.x, pansPos[selectedPanID].x, snapSpeed * Time.fixedDeltaTime);
        // Only x is ever written to contentVector, so y is set to 0 on every step.
        contentRect.anchoredPosition = contentVector;
    }

    // this function tells us if we are scrolling or not
    public void Scrolling(bool scroll)
    {
        // While true, the snap and the inertia cutoff in FixedUpdate are paused.
        isScrolling = scroll;
        if (scroll) scrollRect.inertia = true;
    }

    public void ClearOldElement()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
        // and every child is visited.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
