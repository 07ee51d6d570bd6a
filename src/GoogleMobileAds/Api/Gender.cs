namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Enum values for setting the gender.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// Unknown is 0, so default(Gender) is Unknown.
		/// </summary>
		Unknown,
		Male,
		Female
	}
}
