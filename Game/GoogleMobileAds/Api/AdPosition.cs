namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a relative location on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Represents the top-center of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Represents the bottom-center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Represents the top-left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Represents the top-right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Represents the bottom-left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Represents the bottom-right corner of the screen.
        /// </summary>
        BottomRight,
    }
}
