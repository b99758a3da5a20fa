/*
 * Supplies the Appodeal ads client; this factory always builds the Android one.
 */
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Android;

namespace AppodealAds.Unity {
	class AppodealAdsClientFactory {
		static internal IAppodealAdsClient GetAppodealAdsClient() {
            return new AndroidAppodealClient();
		}
	}
}
