/*
 * A logo picker. init puts each logo sprite and name into a table row and highlights the entry
 * that matches the current logo. show stores a callback, and hide calls it with the chosen
 * sprite's name. Picking a logo, confirming and the close button all go through hide, so each of
 * them reports the current selection.
 */
using UnityEngine;

public class LogoSelectorDialog : MonoBehaviour {

    public Table logoTable;
    public Sprite[] logos;
    public string[] logoNames;

    /// <summary>
    /// Index into logos and into the table rows. selectLogo reads the old value to clear its
    /// highlight before overwriting it.
    /// </summary>
    public int selectedLogoIndex;

    private UnityEngine.Events.UnityAction<string> onHideCallback;

    public Sprite outlineSpriteOnSelected;
    public Sprite boxSpriteOnSelected;

    public void init(string currentLogoName) {
        logos = LogoUtil.getLogos();
        logoNames = LogoUtil.getLogoNames();
        Debug.Log("LogoSelectorDialog:init()");
        // logoNames is read with the same index, so both arrays from LogoUtil need the same length
        // and order.
        for(int i = 0; i < logos.Length; i++) {
            logoTable.setImages(i, new Sprite[] { logos[i] });
            logoTable.setTexts(i, new string[] { logoNames[i] });
        }
        // Highlights the entry whose name matches currentLogoName.
        selectLogo(MyMath.getIndexOf(logoNames, currentLogoName, 0));
    }

    public void show(UnityEngine.Events.UnityAction<string> onHideCallback, string currentLogoName) {
        Debug.Log("LogoSelectorDialog:show()");
        // init runs before the new callback is stored, and init never calls hide, so its selection
        // triggers no callback.
        this.init(currentLogoName);
        this.onHideCallback = onHideCallback;
        this.gameObject.SetActive(true);
    }

    public void hide() {
        Debug.Log("LogoSelectorDialog:hide()");
        if(onHideCallback != null) {
            // Reports the sprite asset's name, not the logoNames entry at the same index.
            onHideCallback(logos[selectedLogoIndex].name);
        }
        this.gameObject.SetActive(false);
    }

    public void selectLogo(int i) {
        Debug.Log("LogoSelectorDialog:selectLogo()");
        // Images 1 and 2 of the row carry the outline and box highlights. Setting overrideSprite
        // to null makes the Image fall back to its normal sprite.
        logoTable.images[selectedLogoIndex].images[1].overrideSprite = null;
        logoTable.images[selectedLogoIndex].images[2].overrideSprite = null;
        logoTable.texts[selectedLogoIndex].texts[0].color = Color.white;
        selectedLogoIndex = i;
        logoTable.images[selectedLogoIndex].images[1].overrideSprite = outlineSpriteOnSelected;
        logoTable.images[selectedLogoIndex].images[2].overrideSprite = boxSpriteOnSelected;
        logoTable.texts[selectedLogoIndex].texts[0].color = Color.black;
    }

    /// <summary>
    /// Picking a row applies the selection at once, then closes the dialog, which fires the
    /// callback.
    /// </summary>
    public void selectLogoButton(int i) {
        Debug.Log("LogoSelectorDialog:selectLogo()");
        this.selectLogo(i);
        this.hide();
    }

    public void closeScreenButton() {
        Debug.Log("LogoSelectorDialog:closeScreenButton()");
        this.hide();
    }

    public void confirmLogoButton() {
        Debug.Log("LogoSelectorDialog:confirmLogoButton()");
        this.hide();
    }

}
