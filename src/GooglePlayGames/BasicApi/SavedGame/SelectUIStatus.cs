namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The result of showing a generic UI to the user.
    /// </summary>
    public enum SelectUIStatus {
        /// <summary>
        /// A status indicating that the user selected a saved game.
        /// </summary>
        SavedGameSelected = 1,

        /// <summary>
        /// A status indicating that the user closed the UI.
        /// </summary>
        UserClosedUI = 2,

        /// <summary>
        /// A status indicating that an internal error occured.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// A status indicating that the request timed-out.
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// A status indicating that the user is not authenticated.
        /// This is intended for clients to handle authentication failure.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// A status indicating that the user provided bad input.
        /// </summary>
        BadInputError = -4
    }
}
