using System;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate called when a match becomes available.
    /// </summary>
    ///
    /// <param name="match">match that needs processing</param>
    /// <param name="shouldAutoLaunch">
    /// should this match launch the game automatically
    /// </param>
    /// <seealso cref="ITurnBasedMultiplayerClient.RegisterMatchDelegate"/>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
