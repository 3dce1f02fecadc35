namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents Native templates that are supported.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Image only template.
        /// </summary>
        CustomTemplate,
    }
}
