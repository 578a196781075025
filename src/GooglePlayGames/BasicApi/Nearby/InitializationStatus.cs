namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Status of Nearby Connections initialization.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Nearby Connections have been successfully initialized.
        /// </summary>
        Success,

        /// <summary>
        /// The current application version is outdated.
        /// When this occurs, update your application
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// An internal error has occured. Most likely this is because your APK does not
        /// match the listed package name or certificate fingerprint for your client ID,
        /// but could also be caused by an outdated Google Play Services version.
        /// </summary>
        InternalError,
    }
}
