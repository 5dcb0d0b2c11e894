using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // Represents the position of a banner ad.
    public enum AdPosition
    {
        /// <summary>
        /// Top is 0, so a default position puts the banner at the top.
        /// </summary>
        Top, // The application chooses the top position.
        Bottom // The application chooses the bottom position.
    }
}
