namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// The data source to use in requests to the Achievements or Leaderboards API.  ReadCacheOrNetwork
    /// will retrieve data from the Google Play Services cache if available, and
    /// otherwise from the network.  ReadNetworkOnly will contact the server to retrieve the data, but
    /// will fail if there is no network or the network operation fails.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// First member, so value 0 and the default when unset.
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// Never falls back to cached data when the network call fails.
        /// </summary>
        ReadNetworkOnly,
    };
}
