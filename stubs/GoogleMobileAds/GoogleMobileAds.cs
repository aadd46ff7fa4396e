// Stand-in for the Google Mobile Ads Unity plugin's AdSize and AdRequest (not shipped here): only named by the interfaces in src/GoogleMobileAds/Common.
namespace GoogleMobileAds.Api
{
	/// <summary>
	/// No members in this stub, unlike the plugin's AdSize.
	/// </summary>
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
