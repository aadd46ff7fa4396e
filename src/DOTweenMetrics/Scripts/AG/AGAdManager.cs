/*
 * Enumerations for ads. AGAdNetwork pins None to -1, so AdMob is 0 and each later network counts
 * up from it.
 */
using GoogleMobileAds.Api;
using UnityEngine;


public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC
}

public enum AGAdNetwork
{
	None = -1,
	AGAdNetworkAdMob,
	AGAdNetworkAdColony,
	AGAdNetworkMdotM,
	AGAdNetworkVungle,
}
public enum AGAdBannerPosition
{
	AGAdBannerPositionTop,
	AGAdBannerPositionBottom
};
