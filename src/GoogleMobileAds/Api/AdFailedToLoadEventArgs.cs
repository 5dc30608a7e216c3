namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Arguments passed in a failed to load ad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string Message { get; set; }
    }
}
