namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// The possible states of a quest.
    /// </summary>
    public enum QuestState {
        /// <summary>
        /// The quest is available for a player to accept. You can still
        /// claim milestones for previously-completed milestones even if the quest
        /// is in this state. The quest will transition to ACCEPTED and/or FAILED
        /// when the active quest time starts.
        /// </summary>
        Upcoming = 1,

        /// <summary>
        /// The quest is open and  available for a player to claim completed milestones.
        /// Players cannot accept this quest since it has expired.
        /// </summary>
        Open = 2,

        /// <summary>
        /// The quest has been accepted by this player
        /// </summary>
        Accepted = 3,

        /// <summary>
        /// While the quest will not change from completed, players will have time
        /// to collect any unclaimed milestones for the quest.
        /// </summary>
        Completed = 4,

        /// <summary>
        /// The quest was active, but it expired before getting completed.
        /// The quest will never go back to active in the future. Players won't be able
        /// to accept this quest or claim unclaimed milestones.
        /// </summary>
        Expired = 5,

        /// <summary>
        /// The quest is no longer active because acceptance had failed. Additional information
        /// is in the extra column.
        /// </summary>
        Failed = 6
    }
}
