namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;

    /// <summary>
    /// Metadata for a single game snapshot.
    /// </summary>
    public interface ISavedGameMetadata {
        /// <summary>
        /// Gets a value indicating whether this snapshot is already opened by this application.
        /// </summary>
        /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
        bool IsOpen {
            // Every property is get-only. Metadata is changed by passing a SavedGameMetadataUpdate
            // to ISavedGameClient.CommitUpdate.
            get;
        }

        /// <summary>
        /// Gets the filename of this snapshot.
        /// </summary>
        /// <value>The filename.</value>
        string Filename {
            get;
        }

        /// <summary>
        /// Gets the description of this snapshot.
        /// </summary>
        /// <value>The description.</value>
        string Description {
            get;
        }

        /// <summary>
        /// Gets the URL to the cover image for this snapshot.
        /// </summary>
        /// <value>The cover image URI.</value>
        string CoverImageURL {
            get;
        }

        /// <summary>
        /// Gets the total time played for this save.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed {
            get;
        }

        /// <summary>
        /// Gets the last modified timestamp.
        /// </summary>
        /// <value>The last modified timestamp.</value>
        DateTime LastModifiedTimestamp {
            get;
        }
    }
}
