using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns a bool that callers can test before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        // Displays the interstitial to the user.
        void ShowInterstitial();

        // Destroys an interstitial.
        void DestroyInterstitial();
    }
}
