namespace ZalraNia.Infrastructure
{
    /// <summary>
    /// Errors of the channel between the client and the server
    /// </summary>
    public enum LangServerErrorCodes
    {
        /// <summary>
        /// First member, so it has the value 0 and is what default(LangServerErrorCodes) yields.
        /// </summary>
        Default,
        INVALID_REQUEST,
        INVALID_HEADER,
        INVALID_CONTENT,
        STREAM_ENDED,
        INVALID_STREAM,
        CHANNEL_NOTCONNECTED
    }

    /// <summary>
    /// Part of a message the reader is reading
    /// </summary>
    internal enum MessageParts
    {
        Header,
        Content
    }
}
