using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// IGoogleMobileAdsInterstitial defines publically accessible
	/// methods for an interstitial ad. Ad clients are
	/// responsible for implementing this interface depending
	/// on the platform, e.g. IOS, Android
	/// </summary>
	internal interface IGoogleMobileAdsInterstitialClient
	{
	    void CreateInterstitialAd(string adUnitId);

		void LoadAd(AdRequest request);
	
		/// <summary>
		/// LoadAd returns nothing, so IsLoaded is how a caller learns the ad is ready before
		/// ShowInterstitial.
		/// </summary>
		bool IsLoaded();
	
		void ShowInterstitial();
		
		void DestroyInterstitial();
	}
}
