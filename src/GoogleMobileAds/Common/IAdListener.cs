namespace GoogleMobileAds.Common
{
	/// <summary>
	/// This interface defines callbacks for handling mobile ad life cycle events.
	/// Ad clients are responsible for implementing this interface depending on the
	/// platform, e.g. IPhone, Android.
	/// </summary>
	interface IAdListener
	{
		/// <summary>
		/// Called when an ad request successfully loaded an ad.
		///
		/// Android: Invoked from the onAdLoaded method in
		/// com.google.android.gms.ads.AdListener.
		/// </summary>
		void FireAdLoaded();
		
		/// <summary>
		/// Called when an ad request failed.
		///
		/// Android: Invoked from the onAdFailedToLoad method in
		/// com.google.android.gms.ads.AdListener.
		///
		/// iOS: Invoked from the adViewDidFailToReceiveAdWithError method of
		/// GADBannerViewDelegate.
		///
		/// </summary>
		/// <param name='message'>
		/// A message describing the error cause.
		/// @docRoot com.google.android.gms.ads.AdRequest#ERROR_CODE_INTERNAL_ERROR
		/// @docRoot com.google.android.gms.ads.AdRequest#ERROR_CODE_INVALID_REQUEST
		/// @docRoot com.google.android.gms.ads.AdRequest#ERROR_CODE_NETWORK_ERROR
		/// @docRoot com.google.android.gms.ads.AdRequest#ERROR_CODE_NO_FILL
		/// </param>
		void FireAdFailedToLoad(string message);
		
		/// <summary>
		/// Called just before presenting an overlay that covers the screen.
		///
		/// Android: Invoked from the onAdOpened method in
		/// com.google.android.gms.ads.AdListener.
		///
		/// iOS: Invoked from the adViewWillPresentScreen method of
		/// GADBannerViewDelegate.
		/// </summary>
		void FireAdOpened();
		
		/// <summary>
		/// Android: Called before an overlay that covers the screen
		/// is about to be closed.  Typically the user is taken back to the
		/// activity that displayed the ad.
		///
		/// Android: Invoked from when an activity is about to finish, but BEFORE
		/// calling onBackPressed().
		///
		/// iOS: Currently not implemented.
		/// </summary>
		void FireAdClosing();
	
		/// <summary>
		/// Called after an overlay that covers the screen
		/// is closed.  Typically the user is taken back to the
		/// activity that displayed the ad.
		///
		/// Android: Invoked from the OnDismissScreen method in
		/// com.google.android.gms.ads.AdListener.
		///
		/// iOS: Invoked from the adViewDidDismissScreen method of
		/// GADBannerViewDelegate.
		/// </summary>
		void FireAdClosed();
	
		/// <summary>
		/// Called when an activity is put in the background, e.g. the user clicked
		/// on an ad that is outside the application.
		///
		/// Android: Invoked from the onAdLeftApplication method in
		/// com.google.android.gms.ads.AdListener.
		///
		/// iOS: Invoked from the adViewWillLeaveApplication method of
		/// GADBannerViewDelegate.
		/// </summary>
		void FireAdLeftApplication();
	}
}
