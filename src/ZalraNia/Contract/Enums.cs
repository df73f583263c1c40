namespace ZalraNia.Contract
{
    /// <summary>
    /// Lowest severity of the messages written to the log
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Members run from least to most severe, so their numeric order follows severity.
        /// </summary>
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// Format of the messages exchanged with the client
    /// </summary>
    public enum MessageFormat
    {
        JSON,
        /// <summary>
        /// An alias with the same value as JSON, so the two are equal and cannot be told apart at
        /// run time.
        /// </summary>
        JSONRPC = JSON
    }

    /// <summary>
    /// Kind of a JSON-RPC message
    /// </summary>
    public enum MessageType
    {
        None,
        Request,
        Response,
        Event,
        Error
    }

    /// <summary>
    /// Standard stream a reader or writer opens
    /// </summary>
    public enum StreamType
    {
        None,
        STD_IN,
        STD_OUT
    }

    /// <summary>
    /// How the client syncs text documents with the server
    /// </summary>
    public enum TextDocumentSyncKind
    {
        None = 0,
        Full = 1,
        Incremental = 2
    }

    /// <summary>
    /// Channel between the client and the server: standard input and output
    /// </summary>
    public enum TransportType
    {
        STD,
        /// <summary>
        /// An alias of STD; both names stand for the same value.
        /// </summary>
        STDIO_PIPE = STD
    }
}
