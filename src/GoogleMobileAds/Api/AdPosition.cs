namespace GoogleMobileAds.Api
{
    /* Specifies the vertical position of a banner ad. */
    public enum AdPosition
    {
        /// <summary>
        /// Explicit values keep each position's integer fixed if members are reordered.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
