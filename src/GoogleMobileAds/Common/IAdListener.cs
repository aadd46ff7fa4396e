/*
 * Events an ad client raises when an ad loads, fails with a message, opens, is closing, closes or
 * leaves the app.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
