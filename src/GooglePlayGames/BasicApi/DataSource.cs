namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The data source for a given data request.
    /// </summary>
    public enum DataSource {
        /// <summary>
        /// This default value of dataSourceFlags: the current data will be returned if available.
        /// If no current data is available in the cache, an attempt will be made to retrieve it
        /// from the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Data will only be served if they are available over the network.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
