// Stand-in for the game's ad services (banners, interstitials and rewarded videos): no ad is ever shown
// here. Rewarded videos ask the Unity Ads stand-in below, which has no ad ready unless a test makes one so.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class AdsManager : MonoBehaviour
{
	public void RequestBanner() { }
	public void RequestAdmobInterstitial() { }
	public void ShowAdmobInterstitial() { }
	public void ShowInterstitialAd() { }
	public void ShowFBInterstitial() { }
	public void ShowChartboost(bool flag) { }

	public bool IsUnityAdAvailabe()
	{
		return Advertisement.IsReady();
	}

	// The success action runs only when an ad was ready to watch.
	public void ShowUnityAd(UnityAction onSuccess, bool flag)
	{
		if (Advertisement.IsReady()) onSuccess();
	}
}

namespace UnityEngine.Advertisements
{
	// Stand-in for Unity Ads: nothing loads here, so no ad is ready unless a test's own call says so.
	public static class Advertisement
	{
		internal static bool ready;

		public static bool IsReady() { return ready; }

		// Tests only.
		public static void SetReady(bool value) { ready = value; }
	}
}
