namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Status code for results from claiming a quest.
    /// </summary>
    public enum QuestClaimMilestoneStatus {
        /// <summary>
        /// A status indicating that the request to claim a quest milestone succeeded.
        /// </summary>
        Success = 0,

        /// <summary>
        /// A status indicating that the request to claim a quest milestone was badly constructed.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// A status indicating an internal error for the request to claim a quest milestone.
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
        /// A status indicating that the quest milestone can't be claimed because it has already been claimed.
        /// </summary>
        MilestoneAlreadyClaimed = 5,

        /// <summary>
        /// Although the milestone was supposed to be claimable, it still couldn't be claimed.
        /// </summary>
        MilestoneClaimFailed = 6
    }
}
