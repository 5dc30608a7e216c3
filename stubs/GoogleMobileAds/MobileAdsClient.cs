// Stand-in for the Google Mobile Ads SDK's client: MobileAds finds GoogleMobileAdsClientFactory by
// name in Assembly-CSharp. There is no ad network here: initializing only records the app id.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds
{
    public class GoogleMobileAdsClientFactory
    {
        public static IMobileAdsClient MobileAdsInstance() { return MobileAdsClient.Instance; }
    }

    internal class MobileAdsClient : IMobileAdsClient
    {
        internal static readonly MobileAdsClient Instance = new MobileAdsClient();
        internal string appId;

        public void Initialize(string appId)
        {
            this.appId = appId;
            Debug.Log("Mobile Ads initialized for " + appId);
        }
    }
}
