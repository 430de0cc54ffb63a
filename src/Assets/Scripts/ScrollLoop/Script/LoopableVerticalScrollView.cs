/*
 * Builds a vertical column of panels from panPrefab under this object, centres contentRect on it
 * and places the marker points; each physics step then sets selectedPanID to the panel whose
 * stored position is nearest the content's y. Start calls generateView, and FixedUpdate relies on
 * it to fill pansPos.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

using Google.Protobuf;

public class LoopableVerticalScrollView :MonoBehaviour 
{
    [Header("Controllers")]
    public int panCount;

    [Range(0,500)]
    public int panOffset;

    GameObject[] instPans;
    Vector3[] pansPos;

    [Header("Other Objects")]
    public GameObject panPrefab;
    public RectTransform contentRect;
    public RectTransform upperPoint;
    public RectTransform lowerPoint;

    Vector3 contentVector;
    public int selectedPanID;

    public int upperExcludedElement;
    public int lowerExcludedElement;

    public Camera mainCamera;
    // Use this for initialization
    void Start()
    {
        generateView(panCount);
    }

    public void generateView(int count)
    {
        panCount = count;

        instPans = new GameObject[panCount];
        pansPos = new Vector3[panCount];

        for (int i = 0; i < panCount; i++)
        {
            instPans[i] = Instantiate(panPrefab, transform,false);
            instPans[i].SetActive(true);
            if (i > 0)
            {
                // Each panel sits one prefab height plus panOffset above the previous one: height
                // 100 and offset 20 give y 0, 120, 240, stored negated in pansPos (entry 0 stays
                // zero).
                instPans[i].transform.localPosition = new Vector2(instPans[i].transform.localPosition.x, instPans[i - 1].transform.localPosition.y +
                                                                                                panPrefab.GetComponent<RectTransform>().sizeDelta.y + panOffset);
                pansPos[i] = -instPans[i].transform.localPosition;
                instPans[i].SetActive(true);
            }
        }

        Vector3 newPos;

        newPos.x = contentRect.localPosition.x;
        // Half the column height, clamped to the top panel's y: a top panel at 240 gives -120.
        newPos.y = Mathf.Clamp( -(instPans[panCount - 1].transform.localPosition.y / 2) ,
                                -instPans[panCount-1].transform.localPosition.y, instPans[panCount - 1].transform.localPosition.y);
        newPos.z = contentRect.localPosition.z;

        contentRect.localPosition = newPos;


        // Content y -120 and offset 20 put the upper point at 160 and the lower point at -160.
        upperPoint.localPosition = new Vector2(upperPoint.localPosition.x, Mathf.Abs(contentRect.localPosition.y) +  (2*panOffset));
        lowerPoint.localPosition = new Vector3(lowerPoint.localPosition.x, contentRect.localPosition.y - (2 * panOffset));
    }

    void FixedUpdate()
    {
        // Only panels within 5 units qualify; otherwise selectedPanID keeps its old value.
        float minDist = 5f, currDist = 5f, distance = 5f;
        for (int i = 0; i < panCount; i++)
        {
            float currentPos = Mathf.Abs(contentRect.anchoredPosition.y - pansPos[i].y);
            if (currentPos < minDist)
            {
                minDist = currentPos;
                selectedPanID = i;
            }
        }
    }

    void ClearOldElement()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop.
        for (int i = 0; i < transform.childCount;i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

}
