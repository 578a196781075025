namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Events related to message traffic between a local endpoint and all remote endpoints
    /// it is connected to.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a new message is received from a remote endpoint.
        ///
        /// The device will vibrate after receiving a reliable message.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Message data.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when a remote endpoint is disconnected or has otherwise stopped communicating with
        /// the local endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
