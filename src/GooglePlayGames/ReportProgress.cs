namespace GooglePlayGames
{
    using System;

    /// <summary>
    /// This currently is public for testing purposes only. It's used by the Native client so we can
    /// forcibly progress achievements via a testing flag in the PlayGamesConfiguration.
    /// In the future it may also be used to force incremental achievement state for testing.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
