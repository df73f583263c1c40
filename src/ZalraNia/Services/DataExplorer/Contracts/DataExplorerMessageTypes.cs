namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Outcome of dataExplorer/getObjects
    /// </summary>
    public enum DataExplorerGetObjectsMessageType
    {
        /// <summary>
        /// Success is the first value in each of these enums, so a response whose type is never set
        /// reads as Success.
        /// </summary>
        Success,
        Error
    }

    /// <summary>
    /// Outcome of dataExplorer/fetchSource
    /// </summary>
    public enum DataExplorerFetchMessageType
    {
        Success,
        Error
    }

    /// <summary>
    /// Outcome of dataExplorer/saveToDatabase
    /// </summary>
    public enum DataExplorerSaveToDatabaseMessageType
    {
        /// <summary>
        /// Compiled without errors (the message lists the warnings, if any)
        /// </summary>
        Success,

        /// <summary>
        /// Saved, but the object has compilation errors (the message lists them)
        /// </summary>
        CompilationError,

        /// <summary>
        /// Not saved: the object was changed in the database since its source was fetched
        /// </summary>
        ObjectChanged,

        /// <summary>
        /// Not saved: the message says why
        /// </summary>
        Error
    }

    /// <summary>
    /// Outcome of dataExplorer/runCodeObject
    /// </summary>
    public enum RunCodeObjectResponseMessageType
    {
        /// <summary>
        /// RunCodeObjectAsync maps every message type except Error to Success; Cancelled is only
        /// answered before the run starts.
        /// </summary>
        Success,
        Error,

        /// <summary>
        /// The user cancelled the input of the parameters
        /// </summary>
        Cancelled
    }
}
