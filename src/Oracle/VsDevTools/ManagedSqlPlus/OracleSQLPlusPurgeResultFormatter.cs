/*
 * Builds the PURGE confirmation by tokenizing the command's SQL with LexerToken.parse and placing
 * the token at index 1, lowercased, into PURGE_OUTPUT. For example, a content of TABLE becomes
 * table.
 */
using Oracle.Tools.Shared.Stackparser;
using System;


namespace Oracle.VsDevTools.ManagedSqlPlus
{
    class OracleSQLPlusPurgeResultFormatter : OracleSQLPlusIFormattingService
    {
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            string result_str = string.Empty;
            var purgeCommand = command as OracleSQLPlusSQLCommand;
            // A command that is not an OracleSQLPlusSQLCommand yields an empty string.
            if (purgeCommand != null)
            {
                var analyzeCommandTokens = LexerToken.parse(purgeCommand.Sql);
                // Index 1 must exist in the parsed token list, so the SQL must produce at least
                // two tokens.
                string objectType = analyzeCommandTokens[1].content;
                objectType = objectType.ToLowerInvariant();
                result_str = string.Format(OracleSQLPlusConstants.PURGE_OUTPUT, objectType) + Environment.NewLine;
            }
            return result_str;
        }

    }
}
