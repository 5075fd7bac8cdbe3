namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Status code for results from accepting a quest.
    /// </summary>
    public enum QuestAcceptStatus {
        /// <summary>
        /// A status indicating that the request to accept a quest succeeded.
        /// </summary>
        Success = 0,

        /// <summary>
        /// A status indicating that the request to accept a quest was badly constructed.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// A status indicating an internal error for the request to accept a quest.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// A status indicating that though the player is authenticated, they are not authorized
        /// to access the quest in question.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// A status indicating that the request timed-out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// A status indicating that the quest in question is no longer available to this player.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// A status indicating that the quest in question has not yet started.
        /// </summary>
        QuestNotStarted = 6
    }
}
