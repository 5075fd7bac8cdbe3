namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Check on initialization of the NearbyConnections API.
    /// </summary>
    public enum InitializationStatus {
        /// <summary>
        /// Everything is in order!
        /// </summary>
        Success,

        /// <summary>
        /// User encountered an error while trying to resolve a licensing issue.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// An error was encountered while verifying the preconditions for initializing the NearbyConnectionClient.
        /// </summary>
        InternalError
    }
}
