namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The types of native ads that can be requested from AdMob. A native request can
    /// return more than one native ad format and the mediation service backend will
    /// cycle through the available formats for ads they serve.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// CustomTemplate is 0, so a default NativeAdType value is CustomTemplate.
        /// </summary>
        CustomTemplate = 0
    }
}
