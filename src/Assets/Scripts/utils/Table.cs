/*
 * A grid of UI rows: setTexts and setImages forward values to the TextRow or ImageRow at the given
 * row index.
 */
using UnityEngine;

public class Table : MonoBehaviour
{
    public Row[] rows;
    public TextRow[] texts;
    public ImageRow[] images;

    public Table() { }

    public void setTexts(int rowIndex, params string[] texts)
    {
        this.texts[rowIndex].setTexts(texts);
    }

    public void setImages(int rowIndex, params Sprite[] images)
    {
        this.images[rowIndex].setImages(images);
    }
}
