using UnityEngine;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Defines functions for interacting with the Google Mobile Ads SDK.
    public interface IMobileAdsClient
    {
        // Initialize the Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the app's audio volume.
        void SetApplicationVolume(float volume);

        // Mutes the app's audio output.
        void SetApplicationMuted(bool muted);

        // Sets whether app should be paused on background on iOS. The default
        // setting is false.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
