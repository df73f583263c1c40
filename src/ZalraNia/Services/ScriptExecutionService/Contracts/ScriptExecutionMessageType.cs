namespace ZalraNia.Services.ScriptExecutionService.Contracts
{
    /// <summary>
    /// Kind of a message of a script run
    /// </summary>
    public enum ScriptExecutionMessageType
    {
        Message,
        /// <summary>
        /// Query sets it for failures, cancels, invalid statements and PL/SQL warnings.
        /// </summary>
        Error
    }

    /// <summary>
    /// Where the editor shows a message: the script output, or the server output (DBMS_OUTPUT) of the run
    /// </summary>
    public enum OutputTarget
    {
        ScriptOutput,
        ServerOutput
    }
}
