/*
 * Holds the coin-pack list for the IAP store and refreshes it from a StoreConfig. Start waits five
 * seconds before asking for the config. When callbackMPRoomConfig receives one, it rebuilds
 * storeDataConfig from the product list and hands the product ids to
 * StoreManager.sm.queryInventory in the same order. The classes below are data holders for pack
 * details.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Nakama;

public class IAPStoreManager : MonoBehaviour {
    // Store Data
    public StoreDataConfig[] storeDataConfig;
    public static IAPStoreManager instance;
    [Header("CONFIG VARIABLES")]
    public int serialNumber;
    public string packName;
    public int amountOfCoin;
    public string iapKeyName;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the five-second wait does not block the
    /// frame.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(5f);
        fetchMPStoreConfig();
    }


    public void fetchMPStoreConfig()
    {
    }

    /// <summary>
    /// A null config leaves the current pack list as it is. Otherwise the array is replaced whole:
    /// three products get serial numbers 0, 1 and 2, each with its reward as coin amount and its
    /// product_id as key, so keys[i] matches storeDataConfig[i].
    /// </summary>
    void callbackMPRoomConfig(StoreConfig storeConfig)
    {
        Debug.Log("IAPStoreManager: callbackMPRoomConfig(storeconfig)");
        if(storeConfig != null)
        {
            StoreDataConfig[] tempData = new StoreDataConfig[storeConfig.product.Count];
            string[] keys = new string[storeConfig.product.Count];
            for (int i=0;i< storeConfig.product.Count; i++)
            {
                tempData[i] = new StoreDataConfig(i, storeConfig.product[i].name, storeConfig.product[i].reward, storeConfig.product[i].product_id);
                keys[i] = storeConfig.product[i].product_id;
                Debug.Log(tempData[i].iapKeyName);
            }
            // Assigned through the static instance, which Awake set to this object.
            instance.storeDataConfig = tempData;
            StoreManager.sm.queryInventory(keys);
        }
    }

    
    void showCachedStoreConfig()
    {
        if (PlayerPrefs.HasKey("User.StoreConfig"))
        {
            StoreConfig cachedData = JsonUtility.FromJson<StoreConfig>(PlayerPrefs.GetString("User.StoreConfig"));
        } 
    }

    void handleError(INError error)
    {
        Debug.Log("IAPStoreManager:handleError()>>    " + error.Message);
    }

}


[Serializable]
public class RootObjectStoreData
{
    public static List<StoreData> store { get; set; }
}


[Serializable]
public class StoreDataConfig
{
    public int serialNumber;
    public string packName;
    public int coinAmount;
    public string iapKeyName;

    public StoreDataConfig(int serialNumber, string packName, int coinAmount, string iapKeyName)
    {
        this.serialNumber = serialNumber;
        this.packName = packName;
        this.coinAmount = coinAmount;
        this.iapKeyName = iapKeyName;
    }
}



[Serializable]
public class StoreData
{
    public int serialNumber { get; set; }
    public string packName { get; set; }
    public int coinAmount { get; set; }
    public string iapKeyName { get; set; }
}

[Serializable]
public class CurrenStoreIAPConfig
{
    public int serialNumber;
    public string packName;
    public int coinAmount;
    public string iapKeyName;
}
