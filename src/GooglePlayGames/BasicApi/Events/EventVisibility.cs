namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Represents the visibility of an event to a user.
    /// </summary>
    public enum EventVisibility {
        /// <summary>
        /// Event is hidden from the user.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is visible to the user.
        /// </summary>
        Revealed = 2
    }
}
