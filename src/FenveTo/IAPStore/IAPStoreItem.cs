/*
 * Shows one coin pack in the store and starts its purchase. setData fills the image, pack name and
 * coin count and wires the buy button, and a click passes the pack's key to
 * StoreManager.sm.BuyCoinPack. The price on the button is set separately through setBuyAmountText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class IAPStoreItem : MonoBehaviour
{   

    [Header("Image")]
    public Image coinImage;

    [Header("Button")]
    public Button buyButton;

    [Header("Texts")]
    public Text[] texts;
    public Text buyBtnText;

    [Header("Required Variables")]
    public string iapKeyName;
    public int amountOfCoins;
    public string packPrice;
    public int serialNumber;
    public string packName;
    string coinAmountStr;

    public void BuyCoinPack()
    {
        StoreManager.sm.BuyCoinPack(iapKeyName);
        Debug.Log("IAP StoreItem Robin_  " + iapKeyName + "coinPack1Price " + packPrice + "  coinsInPack1   " + amountOfCoins);
    }

    //  set data.
    public void setData(string iapKeyName,string packName, int amountOfCoins,Sprite coinImage)
    {
        this.iapKeyName = iapKeyName;
        this.packName = packName;
        this.amountOfCoins = amountOfCoins;
        this.coinImage.sprite = coinImage;
        coinAmountStr = amountOfCoins.ToString() + " COINS";
        setTexts(packName, coinAmountStr);
        // Each call adds another listener, so an item set up twice starts two purchases per click.
        buyButton.onClick.AddListener(BuyCoinPack);
    }

	/// <summary>
    /// set all texts.
	/// </summary>
   void setTexts(params string[] texts)
    {
        // Values fill the text slots by position: packName goes to texts[0] and, for example, "500
        // COINS" to texts[1]. The inspector array needs at least as many slots as values passed.
        for(int i=0;i< texts.Length;i++)
        {
            this.texts[i].text = texts[i];
        }
    }

    public void setBuyAmountText(string buyAmount)
    {
        buyBtnText.text = buyAmount;
    }
}
