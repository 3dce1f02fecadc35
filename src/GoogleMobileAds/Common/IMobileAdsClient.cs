namespace GoogleMobileAds.Common
{
    // This interface can be used to initialize the Google Mobile Ads SDK.
    public interface IMobileAdsClient
    {
        // Initialize the Google Mobile Ads SDK.
        void Initialize(string appId);
    }
}
