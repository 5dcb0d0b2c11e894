namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Interface for creating and managing banner views.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Create a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad into the banner view.
        void LoadAd(AdRequest request);

        // Shows the banner view.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroy the banner view.
        void DestroyBannerView();
    }
}
