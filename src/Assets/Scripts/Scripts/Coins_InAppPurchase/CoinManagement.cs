/*
 * Keeps the coin balance in PlayerPrefs under "totalCoins", mirrored in coins_, and grants a bonus
 * of 50 once per calendar day when the scene starts. Other code reaches addCoins through the
 * static instance set in Awake.
 */
using UnityEngine;
using System;

public class CoinManagement : MonoBehaviour
{

    public static CoinManagement instance;

    public int coins_;
    public bool coinsUpdated = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

        getCoins();

        // A missing date parses as tick 0, which is the year 1, so a first launch always earns the
        // bonus: the default of 300 plus 50 stores 350.
        DateTime scoreTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("coinsLastAwardedDate", "0")));
        if (DateTime.Now.Date > scoreTime.Date)
        {
            PlayerPrefs.SetString("coinsLastAwardedDate", System.DateTime.Now.Ticks.ToString());
            coins_ += 50;
            setCoins(coins_);
        }
    } // Start

    public void getCoins()
    {
        coins_ = PlayerPrefs.GetInt("totalCoins",300);

    }

    public void setCoins(int currentCoins)
    {
        PlayerPrefs.SetInt("totalCoins", currentCoins);
    }

    public void addCoins(int coinPackValue)
    {
        coins_ = PlayerPrefs.GetInt("totalCoins");
        coins_ = coins_ + coinPackValue;
        PlayerPrefs.SetInt("totalCoins", coins_);
        try
        {
            InventoryManagement.instance.refreshCoinStatus();
        }
        catch (Exception e)
        {
        }
    }

} // CoinManagement
