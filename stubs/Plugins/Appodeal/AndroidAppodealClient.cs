// Stand-in for the Appodeal Android client: initialized types count as loaded; show plays the ad's callbacks at once.
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android
{
	public class AndroidAppodealClient : IAppodealAdsClient
	{
		public string AppKey;
		public int Types;
		public int Shown;
		IInterstitialAdListener interstitial;
		IRewardedVideoAdListener rewarded;

		public void initialize(string appKey, int adTypes)
		{
			AppKey = appKey;
			Types |= adTypes;
		}

		public bool isLoaded(int adTypes)
		{
			// Initialized types count as loaded here; the real SDK reports loaded only once an ad
			// has been fetched.
			return adTypes != 0 && (Types & adTypes) == adTypes;
		}

		public bool show(int adTypes)
		{
			if (!isLoaded(adTypes))
			{
				return false;
			}
			Shown++;
			if (adTypes == Appodeal.REWARDED_VIDEO && rewarded != null)
			{
				rewarded.onRewardedVideoShown();
				rewarded.onRewardedVideoFinished(1, "");
				rewarded.onRewardedVideoClosed();
			}
			else if (adTypes == Appodeal.INTERSTITIAL && interstitial != null)
			{
				interstitial.onInterstitialShown();
				interstitial.onInterstitialClosed();
			}
			return true;
		}

		public void setInterstitialCallbacks(IInterstitialAdListener listener)
		{
			interstitial = listener;
		}

		public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
		{
			rewarded = listener;
		}
	}
}
