namespace GoogleMobileAds.Common
{
    // Defines the public facing interface for a MobileAds client. This is the base interface for any
    // other ads clients, like a banner ads client or interstitial ads client.
    public interface IMobileAdsClient
    {
        // Initialize the Google Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the application volume.
        void SetApplicationVolume(float volume);

        // Sets the application muted setting.
        void SetApplicationMuted(bool muted);
    }
}
