using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    // Defines the public facing interface for a native ad client.
    public interface IAdLoaderClient
    {
        // Triggered when the ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Triggered when the ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads the ad of the provided type with the load request.
        void LoadAd(AdRequest request);
    }
}
