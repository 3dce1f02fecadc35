namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The ad sizes supported by just the Banner Ad format i.e this does not include
    /// the various other sizes one can provide while invoking loadAd
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top center of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// The bottom center of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// The top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// The top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// The bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// The bottom right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// The center of the screen.
        /// </summary>
        Center = 6,
    }
}
