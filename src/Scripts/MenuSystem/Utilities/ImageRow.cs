/*
 * Assigns sprites to the images in order; images beyond the supplied sprites keep theirs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageRow : MonoBehaviour
{
	public Image[] images;

	public void setImages (params Sprite[] images)
	{	
		for (int i = 0; i < images.Length; i++) {
			this.images [i].sprite = images [i];
		}
	}
}
