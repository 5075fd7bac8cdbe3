using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.Native
{
    /// <summary>
    /// Interface for App State client.
    /// </summary>
    internal interface AppStateClient
    {
        /// <summary>
        /// Loads the state attached with the game and triggers the callback when done.
        /// </summary>
        /// <param name="slot">The numbered state file attached with the game.</param>
        /// <param name="listener">The callback.</param>
        void LoadState(int slot, OnStateLoadedListener listener);

        /// <summary>
        /// Updates the state attached with the game.
        /// </summary>
        /// <param name="slot">The numbered state file attached with the game.</param>
        /// <param name="data">The data.</param>
        /// <param name="listener">The callback.</param>
        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}
