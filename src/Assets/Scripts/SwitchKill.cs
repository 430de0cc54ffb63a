/*
 * Decides at start-up which of two ad handlers to switch on. It first checks that the network can
 * be reached. It then posts the app name and the device's Android ID to a remote endpoint and
 * reads the plain-text reply. Awake resets the static flags, reads the ID through the Android Java
 * bridge and starts CheckInternet, which chains into CallSwitchApi and then WaitForRequest. Only a
 * reply of "block" or "false" enables NCadsEventHandler and sets IsNcAdsAvailable. No connection,
 * a timeout, a request error or any other reply enables NSDK instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchKill : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awoken instance, since Awake assigns it every time.
    /// </summary>
    public static SwitchKill instance = null;

    public static bool isInternetAvailable;
    string android_id;
    public static bool IsNcAdsAvailable;

    public GameObject NCadsEventHandler;
    public GameObject NSDK;

    public static bool IsAdShowing;
    /// <summary>
    /// Timeout in seconds for the switch request, counted by adding up Time.deltaTime in
    /// WaitForRequest.
    /// </summary>
    float timeOut = 3f;

    void Awake()
    {
        // The statics start false and stay false until the request chain reaches a result, so
        // readers see "no NC ads" while it is still running.
        IsAdShowing = false;
        
        isInternetAvailable = false;
        IsNcAdsAvailable = false;

        instance = this;
        // Keeps this object alive across scene loads so the running coroutines and the two handler
        // references survive.
        DontDestroyOnLoad(this);

        // Reads Settings.Secure ANDROID_ID through the current activity's content resolver; the
        // value is later sent as the "device" form field.
        AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject Activity = Player.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject ContentResolver = Activity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass Secure = new AndroidJavaClass("android.provider.Settings$Secure");

        android_id = Secure.CallStatic<string>("getString", ContentResolver, "android_id");
                
        StartCoroutine(CheckInternet());


    }


    private void Start()
    {
        
    }
    void SwitchSplash()
    {
    }

    IEnumerator CheckInternet()
    {
        WWW internet = new WWW("http://www.google.com");
        yield return internet;
        // Any error on this probe request counts as no internet.
        if (internet.error != null)
        {
            isInternetAvailable = false;
        }
        else
        {
            isInternetAvailable = true;
        }
        // Started whatever the probe result, so the no-internet branch in CallSwitchApi still
        // picks the NSDK fallback.
        StartCoroutine(CallSwitchApi());
    }
    IEnumerator CallSwitchApi()
    {
        if (isInternetAvailable)
        {
            WWWForm dataSender = new WWWForm();
            string url = "http://api.adswitch.example/Advertisement/1.1/PaymentInfo";
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/x-www-form-urlencoded");
            dataSender.AddField("appname", "YOUR_APP_ID");
            dataSender.AddField("device", android_id);
            // Supplying post data makes this a form POST with the given Content-Type header.
            WWW www = new WWW(url, dataSender.data, headers);
            // The response is handled in its own coroutine; this one only waits one frame and then
            // ends.
            StartCoroutine(WaitForRequest(www));

        }
        else
        {
            // Without internet the NSDK object is enabled and the NC handler is disabled.
            IsNcAdsAvailable = false;
            NCadsEventHandler.SetActive(false);
            NSDK.SetActive(true); 
        }
      
        yield return null;
    }

    private IEnumerator WaitForRequest(WWW www)
    {
        // Wait until the request is done, or fail after a set time
        float timer = 0f;
        bool failed = false;
        while (!www.isDone)
        {
            if (timer > timeOut)
            {
                failed = true;
                break;
            }

            timer += Time.deltaTime;
            yield return null;
        }

        if (failed)
        {
            // Handle the failure
            www.Dispose();
            IsNcAdsAvailable = false;
            NCadsEventHandler.SetActive(false);
            NSDK.SetActive(true); 
            yield break;
        }

        if (www.error == null)
        {
            // The reply text must match exactly; any other casing or extra whitespace falls
            // through to the else branch, which means NSDK.
            if (www.text == "show" || www.text== "true")
            {
                IsNcAdsAvailable = false;
                NCadsEventHandler.SetActive(false);
                NSDK.SetActive(true);
            }
            else if (www.text == "block" || www.text == "false")
            {
                IsNcAdsAvailable = true;
                NCadsEventHandler.SetActive(true);
                NSDK.SetActive(false);
            }
            else
            {
                IsNcAdsAvailable = false;
                NCadsEventHandler.SetActive(false);
                NSDK.SetActive(true); 
            }
        }

        else
        {
            IsNcAdsAvailable = false;
            NCadsEventHandler.SetActive(false);
            NSDK.SetActive(true); 

        }


    }
}
