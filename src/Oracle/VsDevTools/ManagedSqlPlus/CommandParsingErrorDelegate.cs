/*
 * Callback type that receives a command's text for parsing-error notifications.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    public delegate void CommandParsingErrorDelegate(string commandText);
}
