/*
 * Lists the session's buffered statement and then runs it through the slash command's buffered
 * execution. Each buffer line is numbered and the last one is marked with an asterisk, and the
 * listing goes to the output window first. Any text after the keyword is rejected as an unknown
 * command.
 */
using System.Text;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// R[UN]: lists the SQL buffer with its line numbers, the last line marked current, then runs it like /
    /// </summary>
    internal class OracleSQLPlusRunCommand : OracleSQLPlusISQLPlusCommand
    {
        internal static string Keyword => "R[UN]";

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // A space in the trimmed text means something followed the keyword, so "RUN x" is
            // rejected and only the bare keyword runs.
            if (iSQLCommand.ModifiedSQL.Trim().Contains(" "))
            {
                OracleSQLPlusHelper.RaiseUnkownCommandException(iSQLCommand, true);
            }

            if (sQLPLUSSession.BufferedCommand != null)
            {
                string[] lines = OracleSQLPlusHelper.SplitTextOnNewLine(sQLPLUSSession.BufferedCommand.ModifiedSQL, false, true);
                StringBuilder listing = new StringBuilder();
                for (int i = 0; i < lines.Length; i++)
                {
                    // The number is padded to three columns. For a two-line buffer this gives "  1
                    // select *" and "  2* from dual".
                    listing.AppendLine(string.Format("{0,3}{1} {2}", i + 1, i == lines.Length - 1 ? "*" : " ", lines[i]));
                }

                sQLPLUSSession.WriteToOutputWindow(iSQLCommand, listing.ToString());
            }

            return OracleSQLPlusSlashCommand.ExecuteBufferedCommand(sQLPLUSSession, iSQLCommand);
        }

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
