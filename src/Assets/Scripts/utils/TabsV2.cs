using UnityEngine;
using UnityEngine.UI;

//Tab Class
public class TabsV2 : MonoBehaviour
{
    //arrays of image and text components of all the tabs
    public Text[] onTexts;
    public Text[] offTexts;
    public GameObject[] onGOs;
    public GameObject[] offGOs;
    public void setText(int i, string text)
    {
        // Both labels are written so the text is the same in either state.
        onTexts[i].text = text;
        offTexts[i].text = text;
    }

    //index of the currently selected tab
    int _index = 0;
    public int index
    {
        get
        {
            return _index;
        }
    }

    public void Tapped(int i)
    {
        _index = i;
        // onGOs and offGOs are parallel arrays and must be the same length.
        for (int j = 0; j < onGOs.Length; j++)
        {
            onGOs[j].SetActive(false);
            offGOs[j].SetActive(true);
        }
        //show the ON images of the tab which user has tapped on
        onGOs[i].SetActive(true);
        offGOs[i].SetActive(false);
    }
}
