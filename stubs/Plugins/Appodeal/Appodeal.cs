// Stand-in for the Appodeal ads SDK (not the service): static API over the platform client.
namespace AppodealAds.Unity.Api
{
	using AppodealAds.Unity.Common;

	public class Appodeal
	{
		public const int INTERSTITIAL = 3;
		public const int REWARDED_VIDEO = 128;

		static IAppodealAdsClient client;

		public static IAppodealAdsClient Client
		{
			get { return client ??= AppodealAdsClientFactory.GetAppodealAdsClient(); }
		}

		public static void initialize(string appKey, int adTypes)
		{
			Client.initialize(appKey, adTypes);
		}

		public static bool isLoaded(int adTypes)
		{
			return Client.isLoaded(adTypes);
		}

		public static bool show(int adTypes)
		{
			return Client.show(adTypes);
		}

		public static void setInterstitialCallbacks(IInterstitialAdListener listener)
		{
			Client.setInterstitialCallbacks(listener);
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
		{
			Client.setRewardedVideoCallbacks(listener);
		}
	}
}

namespace AppodealAds.Unity.Common
{
	public interface IAppodealAdsClient
	{
		void initialize(string appKey, int adTypes);
		bool isLoaded(int adTypes);
		bool show(int adTypes);
		void setInterstitialCallbacks(IInterstitialAdListener listener);
		void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
	}

	public interface IInterstitialAdListener
	{
		void onInterstitialShown();
		void onInterstitialClosed();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}
}
