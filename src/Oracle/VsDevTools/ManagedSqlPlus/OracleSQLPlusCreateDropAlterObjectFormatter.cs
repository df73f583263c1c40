/*
 * Builds the one-line confirmation shown after a CREATE, DROP or ALTER statement. GetFormat picks
 * a format string by statement kind, Format may wrap it in the compilation-errors format, and the
 * command's ObjectType fills the placeholder; other subtypes yield only a newline.
 */
using System;


namespace Oracle.VsDevTools.ManagedSqlPlus
{
    class OracleSQLPlusCreateDropAlterObjectFormatter : OracleSQLPlusIFormattingService
    {
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {

            OracleSQLPlusSQLCommand plsCommand = command as OracleSQLPlusSQLCommand;

            string format = GetFormat(plsCommand);
            // Placeholder text inserted by string.Format is not parsed again, so the inner {0}
            // survives this step and is filled by the object type below.
            format = session.CompiledWithErrors ? string.Format(OracleSQLPlusConstants.COMPILATION_ERRORS_OUTPUT_FORMAT, format.TrimEnd('.')) : format;
            string objectType = string.Empty;
            if (plsCommand != null)
            {
                objectType = plsCommand.ObjectType;
            }

            return string.Format(format, objectType) + Environment.NewLine;
        }

        static string GetFormat(OracleSQLPlusISQLCommand command)
        {
            string format = string.Empty;

            // The create test runs first, so a statement it accepts never reaches the DROP or
            // ALTER checks.
            if (OracleSQLPlusHelper.IsCreateStatement(command) == true)
            {
                format = OracleSQLPlusConstants.CREATE_OUTPUT_FORMAT;
            }
            else if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_DROP)
            {
                format = OracleSQLPlusConstants.DROP_OUTPUT_FORMAT;
            }

            else if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_ALTER)
            {
                format = OracleSQLPlusConstants.ALTER_OUTPUT_FORMAT;
            }

            return format;
        }
    }
}
