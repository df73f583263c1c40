namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// Who asked for a script run
    /// </summary>
    public enum ScriptExecutionRequestSource
    {
        /// <summary>
        /// The only source; ExecuteAsync passes it for every run.
        /// </summary>
        ScriptExecution
    }
}
