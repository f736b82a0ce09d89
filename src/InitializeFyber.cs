using UnityEngine;
using FyberPlugin;

/// <summary>
/// The ad objects are static, so availability and the show calls are shared by every instance and
/// by static callers.
/// </summary>
public class InitializeFyber : MonoBehaviour
{

    // video ad which will be prepared 
    static Ad rewardedVideoAd;

    // interstitial ad which will be prepared 
    static Ad interstitialAd;

    // Use this for initialization
    private void Start()
    {
        string appid;
        string securitytoken;

        // Every platform other than Android takes the iOS credentials.
        if (Application.platform == RuntimePlatform.Android)
        {
            appid = "YOUR_ANDROID_APP_ID";
            securitytoken = "YOUR_ANDROID_SECURITY_TOKEN";
        }
        else
        {
            appid = "YOUR_IOS_APP_ID";
            securitytoken = "YOUR_IOS_SECURITY_TOKEN";
        };

        // The SDK must be started before any requester is created. The returned settings object is
        // not used afterwards.
        Settings settings = Fyber
			                .With(appid)
			                .WithSecurityToken(securitytoken)
			                .Start();

		// Subscribes the SDK event handlers once the SDK has been started, dropping those that
		// OnEnable already added before Start.
		OnDisable();
		OnEnable();
    }


    // each callback from the Fyber SDK should have a handler that will react appropriately
    private void OnEnable()
    {
        // Say we want to check for all native errors the SDK encounters
        // NOTE: This is for debugging ONLY and usually isn't needed.
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;

        // Subscribe to the SDK Events that are relevant to our game
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;

        // common callback received after the ad is shown, before it is closed
        FyberCallback.AdStarted += OnAdStarted;

        // common method for when an ad finishes. contains data on finish state, ad type, etc
        FyberCallback.AdFinished += OnAdFinished;
    }

    /// <summary>
    /// Mirrors OnEnable, so a disabled or destroyed object no longer receives SDK events.
    /// </summary>
    private void OnDisable()
    {
        FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;

        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.RequestFail -= OnRequestFail;

        FyberCallback.AdStarted -= OnAdStarted;
        FyberCallback.AdFinished -= OnAdFinished;
    }


    // Native Exceptions received from the SDK. You usually don't need this one...
    public void OnNativeExceptionReceivedFromSDK(string message)
    {
        print("Native exception: " + message);
    }

    // Fyber video or interstitial has been received
    // this method will tell us which ad format has been received.
    private void OnAdAvailable(Ad ad)
    {
        // Formats other than rewarded video and interstitial are ignored.
        switch (ad.AdFormat)
        {
            // we can't do much with it here since it is a return method
            // so we set the private variable and use it in the ShowVideo method
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = ad;
                Debug.Log("Fyber video ads ready...");
                break;

            //  we can't do much with it here since it is a return method
            // so we set the private variable and use it in the ShowInterstitial method
            case AdFormat.INTERSTITIAL:
                interstitialAd = ad;
                Debug.Log("Fyber interstitial ads ready...");
                break;
        }
    }

    // handle case where no ad has been received
    // NOTE: allows for multiple ad formats to be handled at once
    private void OnAdNotAvailable(AdFormat adFormat)
    {
        switch (adFormat)
        {
            // A missing ad clears the stored object, so the availability checks return false until
            // a later request succeeds.
            case AdFormat.REWARDED_VIDEO:
                // delete the video ad since it is no longer available
                rewardedVideoAd = null;
                Debug.Log("Fyber video ads not ready...");
                break;
            case AdFormat.INTERSTITIAL:
                // delete the interstitial ad since it is no longer available
                interstitialAd = null;
                Debug.Log("Fyber interstitial ads not ready...");
                break;
        }
    }

    // if the request itself failed, this method will be called
    // in this case we simply want to let us know
    private void OnRequestFail(RequestError error)
    {
        // A failed request leaves the stored ad unchanged, so a format that was empty stays empty
        // until RequestAd is called again.
        Debug.Log("OnRequestError: " + error.Description);
        Debug.Log("Fyber request failed...");
    }

    
    /// <summary>
    /// Requests only the formats that have no ad ready, so calling this while ads are loaded does
    /// not replace them.
    /// </summary>
    public static void RequestAd()
    {
        if (interstitialAd == null)
        {
            RequestInterstitialAd();
        }

        if (rewardedVideoAd == null)
        {
            RequestVideoAd();
        }
    }

    public static void RequestInterstitialAd()
    {
        /* intersitial ad request */
        InterstitialRequester.Create()
                             .Request();
        Debug.Log("Fyber requesting interstitial ad...");
    }

    public static void RequestVideoAd()
    {
        /* video ad request */
        RewardedVideoRequester.Create()
                              .NotifyUserOnCompletion(false)
                              .Request();
        Debug.Log("Fyber requesting video ad...");
    }

    /// <summary>
    /// True only between an AdAvailable callback and the ad being shown, started or reported
    /// unavailable.
    /// </summary>
    public static bool isVideoAvailable()
    {
        if (rewardedVideoAd != null)
            return true;
        else
            return false;
    }

    public static bool isInterstitialAvailable()
    {
        if (interstitialAd != null)
            return true;
        else
            return false;
    }

    // display a preloaded Fyber Video Ad.	
    public static void ShowVideo()
    {
        // Does nothing when no video is ready, so callers check isVideoAvailable first to learn
        // whether anything will be shown.
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Start();

            // we no longer have this ad object since an ad has been played.
            // so it is necessary to request a new one to keep serving ads
            // you cannot show an ad object twice.
            rewardedVideoAd = null;
            Debug.Log("Fyber starting video ads ...");
        }
    }

    // display a preloaded Fyber Interstitial Ad.	
    public static void ShowInterstitial()
    {
        // Does nothing when no interstitial is ready.
        if (interstitialAd != null)
        {
            interstitialAd.Start();

            // we no longer have this ad object since an ad has been played.
            // so it is necessary to request a new one to keep serving ads
            // you cannot show an ad object twice.
            interstitialAd = null;
            Debug.Log("Fyber starting interstitial ads ...");
        }
    }

    // Fyber ad started
    // we can check the ad format to enable / disable components based on the ad type
    void OnAdStarted(Ad ad)
    {
        // The stored ad is cleared again when the SDK reports the start, which also covers ads
        // started by some other path than the show methods.
        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = null;
                Debug.Log("Fyber video ads started...");
                break;
            case AdFormat.INTERSTITIAL:
                interstitialAd = null;
                Debug.Log("Fyber interstitial ads started...");
                break;
        }
    }
    // Fyber ad finished
    // we handle the bare-bones ad results here. check for error states and still continue
    void OnAdFinished(AdResult result)
    {
        // Only logs the outcome. No reward is granted here and no new ad is requested, so
        // RequestAd must be called again to refill.
        switch (result.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                Debug.Log("rewarded video closed with result: " + result.Status + "and message: " + result.Message);
                break;

            case AdFormat.INTERSTITIAL:
                Debug.Log("interstitial closed with result: " + result.Status + "and message: " + result.Message);
                break;
        }
        Debug.Log("Fyber ads finished...");

    }
}
