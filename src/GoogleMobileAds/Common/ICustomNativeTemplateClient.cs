using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Methods to handle object creation for NativeAd classes. These provided by
    // NativeAdFactoryClients.
    public interface ICustomNativeTemplateClient
    {
        // Returns the unique template ID of this ad.
        string GetTemplateId();

        // Returns a byte array for an asset of type image, or null if the asset
        // is not found or is not an image type.
        byte[] GetImageByteArray(string key);

        // Returns a list of asset keys for this ad.
        List<string> GetAvailableAssetNames();

        // Returns a string representation of the asset for the provided key or null if
        // the key is not found.
        string GetText(string key);

        // Performs a click on the asset specified by the key.
        void PerformClick(string assetName);

        // Records an impression for ads that haven't had their impression counted
        // automatically. Check WillCountImpressions to see if this needs to be
        // called.
        void RecordImpression();
    }
}
