namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Outcome of script/consumeUserInput
    /// </summary>
    public enum ConsumeUserInputResponseMessageType
    {
        /// <summary>
        /// The first value, so a response whose type is never set reads as Success.
        /// </summary>
        Success,
        Error
    }
}
