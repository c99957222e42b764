namespace GoogleMobileAds.Api
{
    /// <summary>
    /// CustomTemplate is the only member, with the implicit value 0.
    /// </summary>
    public enum NativeAdType
    {
        // Custom templates native ad type.
        CustomTemplate
    }
}
