/*
 * Shows one entry of a ball display. setData activates the entry and sets the speed label and the
 * ball tint. showSpeed and hideSpeed toggle only the label object, which Awake caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class HawkeyeLayoutElement : MonoBehaviour
{
    public Text speedText;
    public Image ballImage;
    GameObject speedTextGO;

    public void Awake() {
        speedTextGO = speedText.gameObject;
    }

    public void setData(string speedText, Color color){
        gameObject.SetActive(true);
        this.speedText.text = speedText;
        ballImage.color = color;
    }

    public void showSpeed(){
        speedTextGO.SetActive(true);
    }

    public void hideSpeed(){
        speedTextGO.SetActive(false);
    }

    public void show(){
        gameObject.SetActive(true);
    }
    public void hide(){
        gameObject.SetActive(false);
    }
}
