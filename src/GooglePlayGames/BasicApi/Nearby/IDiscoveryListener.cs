namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Events related to endpoint detection.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a nearby endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">Metadata about the discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when a previously discovered endpoint is no longer available for connections.
        /// Calling <see cref="INearbyConnectionClient.RequestConnection"/> on the lost endpoint
        /// at this point will result in an error.
        /// </summary>
        /// <param name="lostEndpointId">Remote endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
