namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Interface for creating and managing interstitial ads.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Check whether the interstitial ad is loaded.
        bool IsLoaded();

        // Shows an interstitial ad.
        void ShowInterstitial();

        // Destroys an interstitial ad.
        void DestroyInterstitial();
    }
}
