/*
 * Keeps the player's multiplayer wallet balance in sync across the server, a local PlayerPrefs
 * cache and the UI. On Start it shows the cached balance at once and then asks the server for the
 * current one. Purchase, charge and adjust requests go through RPCs, and their string replies all
 * reach the same setter. That setter parses the amount, rebuilds the shared FetchMPWallet, caches
 * the string and refreshes the HUD and store. Awake sets the static instance that other scripts
 * call through.
 */
using System;
using Nakama;
using UnityEngine;

public class MPWallet : MonoBehaviour
{

    public static MPWallet instance;
    public FetchMPWallet _fetchMPWallet;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        fetchMPWallet();
    }

    public void fetchMPWallet()
    {
        // Without a manager, session and client nothing is fetched, so even the cached value is
        // not shown.
        if (NkSessionMgr.mgr == null || NkSessionMgr.mgr._session == null || NkSessionMgr.mgr._client == null)
        {
            Debug.Log("not fetching something null >> (NkSessionMgr.mgr == null || NkSessionMgr.mgr._session == null || NkSessionMgr.mgr._client== null)");
            return;
        }

        // first show the cached value
        showCachedWallet();
        DataStorage.fetchWallet(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, setMPWallet, handleError);
    }

    public void AddValuesOnWallet(string productID, Action success)
    {
        // success runs only after the server reply has been applied to the wallet; on error only
        // handleError runs.
        GameRPCs.instance.RPC_AddPurchase(NkSessionMgr.mgr._client, productID, (s) =>
         {
             setMPWallet(s);
             success();
         }, handleError);//adjust wallet value
    }

    public void WalletTransaction(long chargeAmount)
    {
        GameRPCs.instance.RPC_ChargeAmount(NkSessionMgr.mgr._client, chargeAmount, setMPWallet, handleError);//deduct
    }

    public void AdjustWalletValue(int amount)
    {
        GameRPCs.instance.RPC_Adjust_Wallet(NkSessionMgr.mgr._client, amount, setMPWallet, handleError);
    }

    private void setMPWallet(string value)
    {
        // A null reply is ignored and leaves the current wallet and cache as they were; a
        // non-numeric string makes Int64.Parse throw before anything is stored.
        if (value != null)
        {
            var walletAmount = Int64.Parse(value);

            // A new instance replaces the old one, so handlers attached to the previous onUpdate
            // are not carried over, and Dirty is not raised here.
            _fetchMPWallet = new FetchMPWallet(value, walletAmount);

            // store wallet
            PlayerPrefs.SetString("User.Wallet", value);
            updateUIAfterFetch();
        }
    }

    private void updateUIAfterFetch()
    {
        // update ui values
        if (UserHudScreen.instance != null)
        {
            UserHudScreen.instance.refresh();
            UserHudScreen.instance.refreshCoin();
        }
        if (StoreScrollView.instance != null)
        {
            StoreScrollView.instance.setWalletText();
        }
        else
        {
            Debug.Log("StoreScrollView.instance is null, NULL NULL");
        }
    }

    private void showCachedWallet()
    {
        if (PlayerPrefs.HasKey("User.Wallet"))
        {
            var walletString = PlayerPrefs.GetString("User.Wallet");
            // The cache holds the raw server string, so it parses the same way as a live reply.
            var walletAmount = Int64.Parse(walletString);

            _fetchMPWallet = new FetchMPWallet(walletString, walletAmount);
            updateUIAfterFetch();
        }
    }

    private void handleError(INError error)
    {
        Debug.LogError("MPWallet: getError()>>" + error.Message);
    }
}



[System.Serializable]
public class FetchMPWallet
{
    public Int64 walletAmount;
    public string walletValue;

    public event Action<FetchMPWallet> onUpdate;
    public FetchMPWallet(string walletValue, Int64 walletAmount)
    {
        this.walletValue = walletValue;
        this.walletAmount = walletAmount;
    }

    /// <summary>
    /// Neither overload raises onUpdate; call Dirty afterwards to notify listeners.
    /// </summary>
    public void setValue(string walletValue, Int64 walletAmount)
    {
        this.walletValue = walletValue;
        this.walletAmount = walletAmount;
    }

    public void setValue(FetchMPWallet w)
    {
        this.walletValue = w.walletValue;
        this.walletAmount = w.walletAmount;
    }


    public void Dirty()
    {
       if (onUpdate != null)
        {
            onUpdate(this);
        }
    }

}
