namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The chosen method of resolving a conflict.
    /// </summary>
    public enum ConflictResolutionStrategy {
        /// <summary>
        /// Cause as little disruption to the user as possible.
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// Choose the original snapshot.
        /// </summary>
        UseOriginal,

        /// <summary>
        /// Choose the unmerged snapshot.
        /// </summary>
        UseUnmerged
    }
}
