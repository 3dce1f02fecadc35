namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender represents the gender of the user using the app. This value if
    /// set is passed in when constructing an AdRequest object.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Represents an unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Represents a male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Represents a female gender.
        /// </summary>
        Female
    }
}
