namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callback for message related events.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Triggered when a message from a remote Endpoint is received.
        /// </summary>
        ///
        /// <param name="remoteEndpointId">The EndpointId of the remote endpoint that sent the message.</param>
        /// 
        /// <param name="data">The content of the message.</param>
        ///
        /// <param name="isReliableMessage">Flag denoting if the message was sent reliably.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Triggered when a remote Endpoint is disconnected.
        /// </summary>
        ///
        /// <param name="remoteEndpointId">The EndpointId of the remote endpoint which disconnected.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
