namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Callback to resolve a conflict between two saved games.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
