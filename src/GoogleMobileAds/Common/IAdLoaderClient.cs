using System;
using UnityEngine;
using UnityEngine.UI;

namespace GoogleMobileAds.Common
{
    // Methods to handle object creation for NativeAd classes. These are provided by
    // NativeAdFactoryClients.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// LoadAd returns void, so its success or failure arrives only through these events.
        /// </summary>
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        // Load an ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
