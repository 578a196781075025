namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Defines the different Video resolutions that can be recorded to.
    /// The SDK will take the maximum resolution available from quality list below that
    ///  is supported on the device.
    ///   SD = 360p
    ///   HD = 720p
    ///   XHD = 1080p
    ///   FullHD = 2160p
    /// </summary>
    public enum VideoQualityLevel
    {
        // Default state - this is set until properly determined, and afterwards
        // should never be in this state. It is undefined what happens if it is
        // set to this value and used.
        Unknown = -1,

        /// <summary>
        /// Values rise with resolution, so a higher number means a higher quality; Unknown at -1
        /// sorts below all.
        /// </summary>
        SD = 0,

        HD = 1,

        XHD = 2,

        FullHD = 3
    }
}
