namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender of the user for demographic ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unspecified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Attribute user as Male for targeting.
        /// </summary>
        Male,

        /// <summary>
        /// Attribte user as Female for targeting.
        /// </summary>
        Female,
    }
}
