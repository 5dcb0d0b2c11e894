// Stand-ins for the ad plug-ins: the two Google Mobile Ads types that the client interfaces name,
// and the ad service, which shows no ads: isAdsClosed stays false unless a test sets it.
namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}

public class UnityAds
{
	public static readonly UnityAds instance = new UnityAds();

	/// <summary>True once a rewarded ad was watched and closed; the game clears it.</summary>
	public bool isAdsClosed;
}
