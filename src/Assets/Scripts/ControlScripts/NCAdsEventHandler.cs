/*
 * Receives callbacks from several ad networks and forwards the ones with an effect to the
 * Neocortex object. A load success becomes HandleAdSuccess with a channel and ad type. A load
 * failure becomes HandleAdFailedFallBack with the channel, the type and
 * Neocortex.requestedAdPosition. Awake publishes the component through the static instance, and
 * Start fetches the Neocortex reference the handlers use, so callbacks arriving before Start find
 * it unset. Vungle and AdColony availability and Pokkt initialisation are kept as public flags,
 * and many callbacks have empty bodies.
 */
using System.Collections;
using NeocortexData;
using UnityEngine;

public class NCAdsEventHandler : MonoBehaviour
{
    public bool isPokktInitialised;

    public int _currentAdFormatPokkt;

    public string _currentScreenNamePokkt;

    public bool IsVungleAdAvailable;

    public bool IsAdcolonyAdAvailable;

    /// <summary>
    /// Set in Awake to the latest instance that woke; any earlier one is overwritten.
    /// </summary>
    public static NCAdsEventHandler instance;
    /// <summary>
    /// Filled in Start from Neocortex.getInstance(); every forwarding handler dereferences it.
    /// </summary>
    public static Neocortex _mInstance;

    public bool IsPokktInterstitialLoaded;
    public bool IsPokktVideoLoaded;

    public NCAdsEventHandler()
    {
    }

    private void Awake()
    {
        instance = this;
        // Keeps this component alive across scene loads so ad callbacks still find a receiver.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        _mInstance = Neocortex.getInstance();
    }

    private void Update()
    {
    }

    public void startTimerApplovin()
    {
        // Started by name, so the string must match the coroutine method, and StopCoroutine with
        // the same name can stop it.
        StartCoroutine("ApplovinTimer");
    }

    private IEnumerator ApplovinTimer()
    {
        // After 15 seconds the AppLovin banner is reported as failed at the requested position;
        // nothing in this routine checks whether a banner loaded meanwhile.
        yield return new WaitForSeconds(15f);
        _mInstance.HandleAdFailedFallBack(NeocortexFallBack.AdChannelEnum.AdChannelAppLovin,
            NeocortexFallBack.AdTypeEnum.AdTypeBanner, Neocortex.requestedAdPosition);
    }

    #region AdView AdMethods FB

    public void AdViewDidLoad_fb()
    {
        _mInstance.HandleAdSuccess(NeocortexFallBack.AdChannelEnum.AdChannelFb, NeocortexFallBack.AdTypeEnum.AdTypeBanner);
    }

    public void AdViewDidFailWithError_fb(string error)
    {
        // The error text is not passed on; only channel, banner type and the requested position
        // reach the fallback.
        _mInstance.HandleAdFailedFallBack(NeocortexFallBack.AdChannelEnum.AdChannelFb,
           NeocortexFallBack.AdTypeEnum.AdTypeBanner, Neocortex.requestedAdPosition);
    }

    public void AdViewWillLogImpression_fb()
    {
    }

    public void AdViewDidClick_fb()
    {
    }

    #endregion AdView AdMethods

    #region Interstitial AdMethods FB

    public void InterstitialAdDidLoad_fb()
    {
        _mInstance.HandleAdSuccess(NeocortexFallBack.AdChannelEnum.AdChannelFb, NeocortexFallBack.AdTypeEnum.AdTypeFull);
    }

    public void InterstitialAdDidFailWithError_fb(string error)
    {
        _mInstance.HandleAdFailedFallBack(NeocortexFallBack.AdChannelEnum.AdChannelFb,
          NeocortexFallBack.AdTypeEnum.AdTypeFull, Neocortex.requestedAdPosition);
    }

    public void InterstitialAdWillLogImpression_fb()
    {
    }

    public void InterstitialAdDidClick_fb()
    {
    }

    #endregion Interstitial AdMethods

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (Neocortex.mInstance.isInternetAvailable)
            {
            }
            return;
        }
        if (Neocortex.mInstance.isInternetAvailable)
        {
        }
    }

    private void OnApplicationQuit()
    {
    }

    #region AppLovin AdListeners

    // Monitors AppLovin Event Changes MonoBehaviour
    private void onAppLovinEventReceived(string ev)
    {
        // Two independent chains run on each event, this one for interstitial show and hide and
        // the next for loads, so one event string can match in both.
        if (ev.Contains("DISPLAYEDINTER"))
        {
            // An ad was shown.
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            // An ad was closed.
        }
        // Contains tests match substrings while the Equals tests need the exact text; only an
        // exact LOADEDBANNER reports success, and only when the event holds no LOADEDINTER.
        if (ev.Contains("LOADEDINTER"))
        {
            // An ad was loaded.
        }
        else if (string.Equals(ev, "LOADINTERFAILED"))
        {
        }
        else if (string.Equals(ev, "LOADBANNERFAILED"))
        {
        }
        else if (string.Equals(ev, "LOADEDBANNER"))
        {
            _mInstance.HandleAdSuccess(NeocortexFallBack.AdChannelEnum.AdChannelAppLovin, NeocortexFallBack.AdTypeEnum.AdTypeBanner);
        }
        if (ev.Contains("REWARDAPPROVED"))
        {
            // A rewarded video was successfully displayed and the user should receive the reward
        }
        if (ev.Contains("REWARDREJECTED"))
        {
            // A rewarded video was successfully displayed, but the user should NOT receive the reward
        }
        if (ev.Contains("USERCLOSEDEARLY"))
        {
            // A rewarded video was closed before it was finished and the user should not receive the reward
        }
        // An event containing REWARDAPPROVEDINFO also matched the REWARDAPPROVED test above, so
        // both blocks run.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            // Parse the currency name and amount out of the event
            var separator = '|';
            var strings = ev.Split(separator);
            // For "REWARDAPPROVEDINFO|25|coins" the split gives three parts, amount 25 and
            // currency "coins"; fewer than three parts throws IndexOutOfRangeException, and a
            // non-numeric amount throws FormatException.
            double amount = double.Parse(strings[1]);
            string currency = strings[2];
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            // A rewarded video was successfully loaded

        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {

            // A rewarded video failed to load 

        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // A rewarded video was closed.
        }
    }

    #endregion AppLovin AdListeners

    #region AdMob AdListener

    #region FullScreenAd

    public void HandleAdMobFullAdclosed(object sender, System.EventArgs args)
    {
    }

    public void HandleAdMobFullAdLoaded(object sender, System.EventArgs args)
    {
    }

    #endregion FullScreenAd

    #region BannerAd

    public void HandleAdMobBannerAdLoaded(object sender, System.EventArgs args)
    {
        _mInstance.HandleAdSuccess(NeocortexFallBack.AdChannelEnum.AdChannelAdMob, NeocortexFallBack.AdTypeEnum.AdTypeBanner);
    }

    #endregion BannerAd

    #endregion AdMob AdListener

    #region Unity Ads

    #region Vungle

    public void adPlayableEvent(bool isplayable)
    {
        // Stores whatever the network reports, so a false also clears availability.
        IsVungleAdAvailable = isplayable;
        if (isplayable)
        {
            // ad is available
        }
    }

    public void onAdStartedEvent()
    {
        // Starting an ad clears availability until the next playable event sets it again.
        IsVungleAdAvailable = false;
    }

    public void onAdViewedEvent(double watched, double length)
    {
    }

    #endregion Vungle

    #region AdColony

    public void OnRequestInterstitialFailed()
    {
        IsAdcolonyAdAvailable = false;
    }

    public void AdcolonyGratification(string zoneId, bool success, string name, int amount)
    {
    }

    #endregion AdColony

    #region Pokkt

    public void OnPokktInitialisedEvent(bool done, string txt)
    {
        if (done)
        {
            // A failed initialisation leaves the flag at its previous value and caches nothing.
            isPokktInitialised = true;

            // Caches the interstitial first and then the video, through the static
            // Neocortex.mInstance rather than _mInstance.
            Neocortex.mInstance.CachePokktInterstitialAd();
            Neocortex.mInstance.CachePokktVideoAd();
        }
    }

    #endregion Pokkt

    #endregion Unity Ads
}
