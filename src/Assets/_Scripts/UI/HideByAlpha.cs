/*
 * Controls visibility of a CanvasGroup through its alpha, treating anything above 0.9 as shown.
 * hide and show set alpha straight to 0 or 1. The coroutines hold a stepped fade on the
 * MovementEffects Timing scheduler: they lower t or raise t2 by 0.05 every 0.05 seconds and scale
 * alpha against hidingIn or showingIn.
 */
using MovementEffects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HideByAlpha : MonoBehaviour
{

    public CanvasGroup cg;
    private float t= -0.1f;
    private float hidingIn;
    bool hideCoroutineRunning;
    private float showingIn=1;
    private float t2=1.1f;
    public bool showCoroutineRunning;
    public bool IsShown { get { return cg.alpha > 0.9f; } }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void optimizeCoroutine()
    {

    }
    public void hide(float time)
    {
        // Only a mostly visible group is hidden; one at 0.9 or below keeps its alpha.
        if (IsShown)
        {
            cg.alpha = 0;
            return;

        }
    }
    IEnumerator hidingCoroutine()
    {
        hideCoroutineRunning = true;
        while (true)
        {
            t -= 0.05f;
            if (t < 0)
            {
                break;
            }
            yield return new WaitForSeconds(.05f);
        }
        hideCoroutineRunning = false;
    }
    IEnumerator<float> _hidingCoroutine()
    {
        hideCoroutineRunning = true;
        while (true)
        {
            t -= 0.05f;
            // alpha follows t over hidingIn, and once t drops below zero the object is
            // deactivated. From the initial t of -0.1, the first step already ends the loop.
            cg.alpha = Mathf.Clamp01(t / hidingIn);
            if (t < 0)
            {
                gameObject.SetActive(false);
                break;
            }
            yield return Timing.WaitForSeconds(.05f);
        }
        hideCoroutineRunning = false;
    }
    public void show(float time)
    {
        if (!IsShown)
        {
            cg.alpha = 1;
            return;
        }
    }
    IEnumerator showingCoroutine()
    {
        showCoroutineRunning = true;
        while (true)
        {
            t2 += 0.05f;
            if (t2 > showingIn)
            {
                break;
            }
            yield return new WaitForSeconds(.05f);
        }
        showCoroutineRunning = false;
    }
    IEnumerator<float> _showingCoroutine()
    {
        showCoroutineRunning = true;
        while (true)
        {
            t2 += 0.05f;
            cg.alpha = Mathf.Clamp01(t2 / showingIn);
            // Stops once t2 passes showingIn, which is 1 by default; from its initial 1.1, the
            // loop ends on its first step.
            if (t2 > showingIn)
            {
                break;
            }
            yield return Timing.WaitForSeconds(.05f);
        }
        showCoroutineRunning = false;
    }

}
