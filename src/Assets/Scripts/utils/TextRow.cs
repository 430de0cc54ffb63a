/*
 * Writes each given string into the Text at the same position; any extra Text components keep
 * their current text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRow : MonoBehaviour
{

    public Text[] texts;

    public void setTexts(params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            this.texts[i].text = texts[i];
        }
    }
}
