namespace GoogleMobileAds.Common
{
    // This interface represents the common set of methods exposed to C# scripts
    // that can be invoked by a native Ad event.
    internal interface IAdListener
    {
        // Method invoked by a native ad when it receives an ad.
        void FireAdLoaded();

        // Method invoked by a native ad when it fails to receive an ad.
        void FireAdFailedToLoad(string message);

        // Method invoked when a native ad is clicked.
        void FireAdOpened();

        // Method invoked just before presenting full screen content.
        void FireAdClosing();

        // Method invoked when full screen content is closed.
        void FireAdClosed();

        // Method invoked when the user is about to return to the application after
        // clicking on an ad.
        void FireAdLeftApplication();
    }
}
