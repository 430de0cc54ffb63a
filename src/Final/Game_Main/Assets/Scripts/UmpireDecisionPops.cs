using UnityEngine;

//the big pop-up words of the umpire's decisions; one shows at a time
public class UmpireDecisionPops : MonoBehaviour
{
    public static UmpireDecisionPops instance;

    public GameObject four;
    public GameObject six;
    public GameObject notOut;
    public GameObject noBall;
    public GameObject freeHit;
    public GameObject wide;
    public GameObject outPop;

    void Awake()
    {
        instance = this;
        hideAllAnimations();
    }

    public void popFOUR() { pop(four); }
    public void popSIX() { pop(six); }
    public void popNOTOUT() { pop(notOut); }
    public void popNOBALL() { pop(noBall); }
    public void popFREEHIT() { pop(freeHit); }
    public void popWIDE() { pop(wide); }
    public void popOUT() { pop(outPop); }

    public void hideAllAnimations()
    {
        foreach (GameObject g in new GameObject[] { four, six, notOut, noBall, freeHit, wide, outPop })
            g.SetActive(false);
    }

    void pop(GameObject g)
    {
        hideAllAnimations();
        g.SetActive(true);
    }
}
