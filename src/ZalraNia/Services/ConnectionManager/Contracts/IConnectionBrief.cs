namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// The data source and user that identify a connection to the user.
    /// </summary>
    public interface IConnectionBrief
    {
        /// <summary>
        /// The data source (EZConnect string or TNS alias).
        /// </summary>
        string DataSource { get; }

        /// <summary>
        /// The user the connection logs on as.
        /// </summary>
        string UserID { get; }
    }
}
