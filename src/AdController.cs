/*
 * Creates a bottom banner ad at Awake, using the unit ID for the running platform, and subscribes
 * to its load, failure, open and close events. The loaded flag is set by those callbacks, and
 * IsBanner exposes it so layout code can react when a banner is on screen. Each callback writes a
 * debug line and, when an analytics component is assigned, logs an AdMob event.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdController : MonoBehaviourSingleton<AdController> {

	public GoogleAnalyticsV3 googleAnalytics;
    static string AndroidBannerID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    static string iOSBannerID = "YOUR_IOS_BANNER_AD_UNIT_ID";

    /// <summary>
    /// Keeps its previous value on platforms other than iOS and Android.
    /// </summary>
    private string currentBannerID = string.Empty;
	private GoogleMobileAds.Api.BannerView bannerView;
    /// <summary>
    /// Changed only by the load and failure callbacks, and reported by IsBanner.
    /// </summary>
    private bool loaded = false;

	protected override void Awake () {
		CreateBannerNewAd();
		// The banner is requested before the base singleton setup runs.
		base.Awake();
	}
			
	public void CreateBannerNewAd() {

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            currentBannerID = iOSBannerID;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            currentBannerID = AndroidBannerID;
        }

		bannerView = new GoogleMobileAds.Api.BannerView(currentBannerID, AdSize.Banner, AdPosition.Bottom);
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		bannerView.LoadAd(request);
        // Handlers are attached after LoadAd has been called.
        if (bannerView != null)
        {
            bannerView.AdOpened += HandleAdOpen;
            bannerView.AdFailedToLoad += HandleAdFailedToLoad;
            bannerView.AdLoaded += HandleAdLoaded;
            bannerView.AdClosed += HandleAdClosed;
        }
		Debug.Log("Current banner ID: " + currentBannerID);
	}

    public bool IsBanner()
    {
        return (bannerView != null) && (loaded == true);
    }

    public string GetCurrentBannerID()
    {
        return currentBannerID;
    }

	// Event handlers
	#region Banner callback handlers

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("AD Controller: Failed to load: " + args.Message);
        loaded = false;
        // Each failure hides and destroys the banner and starts a fresh request at once.
        bannerView.Hide();
        bannerView.Destroy();
		CreateBannerNewAd();
        if (null != googleAnalytics) googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdMob").SetEventAction("FailedToLoad"));
	}
	
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("AD Controller: Loaded");
        loaded = true;
        // The banner is shown only after it has loaded.
        bannerView.Show();
        if (null != googleAnalytics) googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdMob").SetEventAction("Loaded"));
	}
	
	public void HandleAdOpen(object sender, System.EventArgs args)
	{
		Debug.Log("AD Controller: Clicked");
        if (null != googleAnalytics) googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdMob").SetEventAction("Clicked"));
	}
		
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		Debug.Log("AD Controller: Closed");
        if (googleAnalytics != null) googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("AdMob").SetEventAction("Closed"));
	}

	#endregion
}
