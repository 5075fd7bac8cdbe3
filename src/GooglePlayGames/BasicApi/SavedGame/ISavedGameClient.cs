namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface exposing interactions with Saved Games to the client.
    /// </summary>
    public interface ISavedGameClient {
        /// <summary>
        /// Opens a game snapshot manually resolving version conflicts.
        /// </summary>
        /// <param name="filename">Filename of the game snapshot to open.</param>
        /// <param name="source">Preference for the source of the game snapshot.</param>
        /// <param name="prefetchDataOnConflict">Whether or not to fetch snapshot in memory in the case of conflict.</param>
        /// <param name="conflictCallback">Callback for conflict resolution.</param>
        /// <param name="completedCallback">Callback triggered after the game snapshot is opened.</param>
        void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        /// <summary>
        /// Opens a game snapshot automatically resolving version conflicts.
        /// </summary>
        /// <param name="filename">Filename of the game snapshot to open.</param>
        /// <param name="source">Preference for the source of the game snapshot.</param>
        /// <param name="resolutionStrategy">Strategy for resolving any conflicts that may arise.</param>
        /// <param name="callback">Callback triggered after the game snapshot is opened.</param>
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Reads the binary data of the current snapshot outside of a conflict handler. This is useful in data availability situations and for
        /// partial updates.
        /// </summary>
        /// <param name="metadata">Game Snapshot of interest.</param>
        /// <param name="completedCallback">Callback to trigger when the data is available.</param>
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Show the standard game saves select UI.
        /// </summary>
        /// <param name="uiTitle">Title to use in the standard saved game selection screen.</param>
        /// <param name="maxDisplayedSavedGames">Maximum displayed saved games before scrolling is required in the UI.</param>
        /// <param name="showCreateSaveUI">Whether or not to show the UI to create a new save.</param>
        /// <param name="showDeleteSaveUI">Whether or not to show the UI to delete a saved game.</param>
        /// <param name="callback">Callback that is triggered after the UI is closed to provide the saved game snapshot metadata.</param>
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Commits the update to the snapshot. This will trigger any attached OnStateLoadedListener.
        /// </summary>
        /// <param name="metadata">Metadata that the update should be applied to.</param>
        /// <param name="updateForMetadata">Update to apply.</param>
        /// <param name="updatedBinaryData">Update to apply.</param>
        /// <param name="callback">Callback that gets triggered after the snapshot is committed.</param>
        void CommitUpdate(ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetch all snapshots which are visible to this game for the signed in user and
        /// notifies via a callback.
        /// </summary>
        /// <param name="source">Preference for the source of the game snapshot metadata.</param>
        /// <param name="callback">Callback to trigger after the snapshot data is loaded.</param>
        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        /// <summary>
        /// Delete the specified snapshot's data persisted to disk.
        /// </summary>
        /// <param name="metadata">Metadata for the snapshot to delete.</param>
        void Delete(ISavedGameMetadata metadata);
    }
}
