namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Reads the assets of one loaded custom template ad by key. GetText, GetImageByteArray and
    /// PerformClick take asset names like those GetAvailableAssetNames lists.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID of a custom native template ad.
        string GetTemplateId();

        // Gets the image resource with specified key as a byte array.
        byte[] GetImageByteArray(string key);

        // Gets a list of all available asset names of loaded ad. If no assets are available,
        // an empty list will be returned.
        List<string> GetAvailableAssetNames();

        // Gets a text resource with a given key.
        string GetText(string key);

        // Performs a click on a view in the underlying native ad with the specified assetName.
        void PerformClick(string assetName);

        // Record an impression for the native ad.
        void RecordImpression();
    }
}
