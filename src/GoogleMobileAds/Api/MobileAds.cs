/*
 * Offers a static entry point that starts the mobile ads SDK with an app ID. The platform client
 * is created once, when the class is first used, by looking up GoogleMobileAdsClientFactory in
 * Assembly-CSharp by name and invoking its public static MobileAdsInstance method through
 * reflection. Initialize forwards to that client.
 */
using System;

namespace GoogleMobileAds.Api
{
    using System.Reflection;
    using GoogleMobileAds.Common;

    public class MobileAds
    {
        private static readonly IMobileAdsClient client = GetMobileAdsClient();

        public MobileAds() { }

        /// <summary>
        /// Initialize the Google Mobile Ads SDK.
        /// </summary>
        public static void Initialize(string appId)
        {
            client.Initialize(appId);
        }

        private static IMobileAdsClient GetMobileAdsClient()
        {
            Type googleMobileAdsClientFactoryType = Type.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");
            MethodInfo mobileAdsInstanceMethod = googleMobileAdsClientFactoryType.GetMethod("MobileAdsInstance", BindingFlags.Static | BindingFlags.Public);
            return (IMobileAdsClient)mobileAdsInstanceMethod.Invoke(null, null);
        }
    }
}
