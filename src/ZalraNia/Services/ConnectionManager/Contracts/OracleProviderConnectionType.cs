namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// How the data source of a connection is given: as an EZConnect string or as a TNS alias.
    /// </summary>
    public enum OracleProviderConnectionType
    {
        /// <summary>
        /// The first value, so a type that is never set reads as EZConnect.
        /// </summary>
        EZConnect,
        TNSAlias
    }
}
