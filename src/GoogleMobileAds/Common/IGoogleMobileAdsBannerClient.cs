using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// IGoogleMobileAdsBanner defines publically accessible
	/// methods. Ad clients are responsible for implementing
	/// this interface depending on the platform, e.g. IOS, Android
	/// </summary>
	internal interface IGoogleMobileAdsBannerClient
	{
	    /// <summary>
	    /// CreateBannerView sets the unit ID, size and placement. The other calls act on that view.
	    /// </summary>
	    void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		void LoadAd(AdRequest request);

		void ShowBannerView();
		
		void HideBannerView();
		
	    void DestroyBannerView();
	}
}
