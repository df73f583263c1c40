/*
 * User-facing operation names, from None through prompts for variables, credentials, unsupported
 * commands and reconnection.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    public enum OperationName
    {
        None,
        RunCodeObject,
        BindVariableInput,
        SubstituionVariableInput,
        Password,
        UserName,
        UnsupportedCommandPrompt,
        PromptConnectionReconnect
    }
}
