/*
 * UI operation names: output window display and clearing, input, password and reconnect prompts,
 * message boxes and cancel toggling.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal enum OracleSQLPlusOperationNames
    {
        DisplayInVSOputWindow,
        PopulateSubstitutionVariable,
        PromptForUserInput,
        ShowMessageBox,
        EnableDisableCancelOption,
        GetPassword,
        ClearVSOutputWindow,
        DisplayBatchedOutputMessage,
        PromptForReconnect
    }
}
