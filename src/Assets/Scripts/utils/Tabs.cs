using UnityEngine;
using UnityEngine.UI;

//if isSelected is true, that means the gameObject which has this script attached has the selected tab..otherwise, it is not
public class OnTabAction
{
    public OnTabAction() { }

    public void Selected(bool isSelected)
    {
    }
}

//Tab Class
public class Tabs : MonoBehaviour
{
    //arrays of image and text components of all the tabs
    public Image[] images;
    public Text[] texts;

    public Sprite onSpr;
    public Sprite offSpr;

    //color choice between On and Off states of all tabs
    public Color onColor = Color.white;
    public Color offColor = Color.white;

    public void setText(int i, string text)
    {
        this.texts[i].text = text;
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

    /**
       * Handler of tap on tabs
       * @param(int) i : index of tab on which the user has tapped on.
       **/

    public void Tapped(int i)
    {
        // i must be a valid index into images.
        _index = i;
        for (int j = 0; j < images.Length; j++)
        {
            //if there is an OFF image associated with this tab, show it
            if (onSpr != null && offSpr != null)
            {
                images[j].sprite = offSpr;
            }
            images[j].color = offColor;
        }

        //show the ON images of the tab which user has tapped on
        images[i].sprite = onSpr;
        images[i].color = onColor;
        // Moved last among its siblings so it draws above overlapping tabs.
        images[i].transform.SetAsLastSibling();
    }
}
