namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener for advertisments about Endpoints which are advertising.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Callback for when an Endpoint that is being advertised is found.
        /// </summary>
        ///
        /// <param name="discoveredEndpoint">Details about the discovered Endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Callback for when an Endpoint that is being advertised is lost.
        /// </summary>
        ///
        /// <param name="lostEndpointId">Id for the lost endpoint.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
