namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;

    /// <summary>
    /// Resolve a conflict between two snapshots.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Choose the specified snapshot. Note that Unity differs slightly from native
        /// in that data is explicitly written as part of commit rather than providing a mechanism
        /// to resolve data retrieval as well.
        /// </summary>
        /// <param name="chosenMetadata">Chosen snapshot.</param>
        /// <exception cref="InvalidOperationException">If chosenMetadata is neither of the provided snapshots."</exception>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
