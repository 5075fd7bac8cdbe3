namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// State of a milestone in a given quest
    /// </summary>
    public enum MilestoneState  {
        /// <summary>
        /// Quest is not started (tied to a quest state).
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// Milestone has not been claimed.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// Milestone has been completed, but not claimed.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// Milestone has been completed and claimed.
        /// </summary>
        Claimed = 4
    }
}
