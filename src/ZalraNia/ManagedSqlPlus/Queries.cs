using ZalraNia.Infrastructure;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Services.Workspace;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.ManagedSqlPlus
{
    /// <summary>
    /// The text a script run works on, taken from the workspace's copy of the editor's document
    /// </summary>
    internal class Queries
    {
        /// <summary>
        /// The whole script, or the selected part of it; the whole script when the selection is only the cursor
        /// (the command at the cursor is then found in it)
        /// </summary>
        internal static string GetScriptContent(ScriptExecutionMode executionMode, ScriptSelection selection, string ownerUri)
        {
            // If the workspace has no open file for ownerUri, the result is empty text.
            PLSQLScriptFile file = LanguageServerHost.Instance?.ServiceRegistry?.GetService<WorkspaceService>()?.Workspace?.GetExistingFile(ownerUri);
            if (file == null)
            {
                return string.Empty;
            }

            // A null or zero-width selection is a bare cursor, so the whole document is returned.
            bool isCursor = selection == null || (selection.StartLine == selection.EndLine && selection.StartColumn == selection.EndColumn);
            if (isCursor)
            {
                return file.Contents;
            }

            return file.GetFileContentBetweenRange(new FileRangeStartAtOne(
                new FilePositionStartAtOne(selection.StartLine + 1, selection.StartColumn + 1),
                new FilePositionStartAtOne(selection.EndLine + 1, selection.EndColumn + 1)));
        }
    }
}
