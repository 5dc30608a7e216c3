namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// CustomNativeEventArgs class contains the CustomNativeTemplateAd which is sent through the
    /// AdLoaded event.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the custom native ad.
        /// </summary>
        /// <value>The custom native ad.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
