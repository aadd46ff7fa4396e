/*
 * Banner client contract: build a view from a unit ID, size and position, then load requests into
 * it, show, hide and destroy it.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IGoogleMobileAdsBannerClient
    {
        // BannerView factory method.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // BannerView methods.
        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();


        void DestroyBannerView();
    }
}
