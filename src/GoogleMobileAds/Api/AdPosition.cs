namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The position of the Ad on the screen.
	/// </summary>
	public enum AdPosition
	{ 
		/// <summary>
		/// The values are implicit ordinals from 0, so reordering them changes their numbers.
		/// </summary>
		Top,
		Bottom,
		TopLeft,
        TopRight,
		BottomLeft,
		BottomRight
	}
}
