namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The result of a request to the server.
    /// </summary>
    public enum SavedGameRequestStatus {
        /// <summary>
        /// A status indicating that the request succeeded.
        /// </summary>
        Success = 1,

        /// <summary>
        /// A status indicating that the request timed-out.
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// A status indicating that an internal error occured.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// A status indicating that the user is not authenticated.
        /// This is intended for clients to handle authentication failure.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// A status indicating that the user provided bad input.
        /// This may be that the snapshot name is badly formed, or the
        /// server has been unable to store the specified amount of data.
        /// </summary>
        BadInputError = -4
    }
}
