namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// Where a connection request comes from: the main action of the explorer view or the API bridge.
    /// </summary>
    public enum ConnectionSource
    {
        /// <summary>
        /// The first value, so a source that is never set reads as Unknown.
        /// </summary>
        Unknown,
        Viewlet,
        ApiBridge
    }
}
