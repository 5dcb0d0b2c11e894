namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender filters for ad requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default Gender sets no gender filter.
        /// </summary>
        Unknown, // No request specified.
        Male, // Request ads be shown to a male.
        Female // Request ads be shown to a female.
    };
}
