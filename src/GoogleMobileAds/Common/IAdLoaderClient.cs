using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This interface exposes events of the ADLoader, which can be used to retrieve
    // native ads.
    public interface IAdLoaderClient
    {
        // Called when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an custom native template ad has been successfully loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Results come only through the two events above, so subscribe before calling LoadAd.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
