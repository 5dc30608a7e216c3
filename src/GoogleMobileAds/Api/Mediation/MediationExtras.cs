namespace GoogleMobileAds.Api.Mediation
{
    using System.Collections.Generic;

    /// <summary>
    /// MediationExtras class contains information about how to produce mediation ad requests.
    /// </summary>
    public abstract class MediationExtras
    {
        /// <summary>
        /// Gets the android class used in mediation.
        /// </summary>
        /// <value>The android class name.</value>
        public abstract string AndroidMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Gets the iOS class used in mediation.
        /// </summary>
        /// <value>The iOS class name.</value>
        public abstract string IOSMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Gets or sets any additional network extras associated with the mediation class.
        /// </summary>
        /// <value>The extras.</value>
        public Dictionary<string, string> Extras { get; protected set; }
    }
}
