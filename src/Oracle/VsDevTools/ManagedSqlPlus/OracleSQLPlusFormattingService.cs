/*
 * Chooses how each executed command's result is turned into output text, using a table of template
 * commands paired with formatters that is built once in the constructor. Format first checks for a
 * compound result, a compound command whose payload is a list of child results, and formats each
 * child separately. Each single result goes through FormatInternal, which lets a result that
 * formats itself do so. Otherwise it asks GetFormatter, which handles null and exception results
 * before searching the table. Entries are matched by statement type, subtype and result type, with
 * a looser second pass and fallbacks by statement type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;


namespace Oracle.VsDevTools.ManagedSqlPlus
{


    /// <summary>
    /// Formatting service that will format the output.
    /// </summary>
    class OracleSQLPlusFormattingService : OracleSQLPlusIFormattingService, IFormatterProvider
    {
        /// <summary>
        /// Ordered table of template commands paired with formatters. GetFormatter takes the first
        /// match, so when two entries would match, the earlier one wins. One formatter instance is
        /// shared by every entry that registers it.
        /// </summary>
        List<Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>> m_FormattingService = new List<Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>>();

        /// <summary>
        /// The table is filled here and never changed afterwards, so every lookup sees the full set
        /// of entries.
        /// </summary>
        public OracleSQLPlusFormattingService()
        {
            RegisterFormatters();
        }

        /// <summary>
        /// Registers different formatters for different types of commands.
        /// </summary>
        private void RegisterFormatters()
        {

            // One select formatter instance serves both SQL SELECT queries and PL/SQL XQUERY
            // statements.
            OracleSQLPlusSelectStatementFormatter selectFormatter = new OracleSQLPlusSelectStatementFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_SELECT, OracleSQLPlusStmtResultType.G_R_QUERY, true), selectFormatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_XQUERY, OracleSQLPlusStmtResultType.G_R_NONE, true), selectFormatter));

            // The four DML subtypes share one row-count formatter, which picks its wording from
            // the command's subtype.
            OracleSQLPlusRowCountFormatter rowCountFormatter = new OracleSQLPlusRowCountFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_INSERT, OracleSQLPlusStmtResultType.G_R_DML, true), rowCountFormatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_DELETE, OracleSQLPlusStmtResultType.G_R_DML, true), rowCountFormatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_UPDATE, OracleSQLPlusStmtResultType.G_R_DML, true), rowCountFormatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_MERGE, OracleSQLPlusStmtResultType.G_R_DML, true), rowCountFormatter));

            // CREATE entries for functions, packages, procedures, triggers, types, tables and
            // unknown objects use result type G_R_NONE. DROP, ALTER and CREATE JAVA use
            // G_R_THREE_WORD. All of them share one formatter.
            OracleSQLPlusCreateDropAlterObjectFormatter defcreateformatter = new OracleSQLPlusCreateDropAlterObjectFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_CREATE_UNKNOWN, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_CREATE_TABLE, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_TYPE, OracleSQLPlusStmtResultType.G_R_NONE, false), defcreateformatter));
            // A DROP or ALTER command whose result type is not G_R_THREE_WORD can still reach this
            // entry through the type-and-subtype pass in GetFormatter.
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_DROP, OracleSQLPlusStmtResultType.G_R_THREE_WORD, true), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_ALTER, OracleSQLPlusStmtResultType.G_R_THREE_WORD, true), defcreateformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_JAVA, OracleSQLPlusStmtResultType.G_R_THREE_WORD, true), defcreateformatter));
            // The static-response formatter covers grants, revokes, anonymous blocks, labels,
            // transaction control, calls, flashback, explain, library and database-link creation,
            // and SET TRANSACTION.
            OracleSQLPlusStaticResponseProvider defstaticformatter = new OracleSQLPlusStaticResponseProvider();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_GRANT, OracleSQLPlusStmtResultType.G_R_PERMISSION, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_REVOKE, OracleSQLPlusStmtResultType.G_R_PERMISSION, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_BEGIN, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_PLSQLLABEL, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_COMMIT, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));            
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_ROLLBACK_SQL, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_SET_ROLE, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_CALL, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_FLASHBACK, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_EXPLAIN, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_PLSQL, OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE_LINK, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_SET_TRANSACTION, OracleSQLPlusStmtResultType.G_R_NONE, true), defstaticformatter));

            // Only PURGE maps to the purge formatter, which reads the object type out of the
            // statement's own text.
            OracleSQLPlusPurgeResultFormatter purgeFormatter = new OracleSQLPlusPurgeResultFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_PURGE, OracleSQLPlusStmtResultType.G_R_THREE_WORD, true), purgeFormatter));
			
            // ANALYZE and TRUNCATE share a single formatter instance.
            OracleSQLPlusAnalyzeTruncateOutputFormatter analyzeTruncateFormatter = new OracleSQLPlusAnalyzeTruncateOutputFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_ANALYZE, OracleSQLPlusStmtResultType.G_R_THREE_WORD, true), analyzeTruncateFormatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_TRUNCATE, OracleSQLPlusStmtResultType.G_R_THREE_WORD, true), analyzeTruncateFormatter));
            

            //formatter for sqlplus commands
            OracleSQLPlusSlashCommandFormatter slashCommandFormatter = new OracleSQLPlusSlashCommandFormatter();
            // SQL*Plus slash and RUN commands share the slash formatter, which is registered again
            // for the block terminator further down.
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_SLASH, OracleSQLPlusStmtResultType.G_R_NONE, false), slashCommandFormatter));
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_RUN, OracleSQLPlusStmtResultType.G_R_NONE, false), slashCommandFormatter));
            //Variable Command formatter
            OracleSQLPlusVariableCommandFormatter varcomfmt = new OracleSQLPlusVariableCommandFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_VARIABLE, OracleSQLPlusStmtResultType.G_R_NONE, false), varcomfmt));
            //Print Command Formatter
            OracleSQLPlusPrintCommandFormatter printCommandFormatter = new OracleSQLPlusPrintCommandFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_PRINT, OracleSQLPlusStmtResultType.G_R_NONE, false), printCommandFormatter));

            //Spool Command Formatter
            OracleSQLPlusSpoolCommandFormatter spoolComFormatter = new OracleSQLPlusSpoolCommandFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_SPOOL, OracleSQLPlusStmtResultType.G_R_NONE, false), spoolComFormatter));
            OracleSQLPlusShowCommandFormatter show_command_formatter = new OracleSQLPlusShowCommandFormatter();
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_SHOW, OracleSQLPlusStmtResultType.G_R_NONE, false), show_command_formatter));
            // The block terminator character reuses the slash formatter created above rather than
            // a new instance.
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR_CHAR, OracleSQLPlusStmtResultType.G_R_NONE, false), slashCommandFormatter));

            OracleSQLPlusCommentSQLCommandFormatter comment_cmd_formatter = new OracleSQLPlusCommentSQLCommandFormatter();
            // The comment entry is of statement type G_C_SQL. Without it, COMMENT statements would
            // fall through to the generic success formatter in GetFormatter.
            m_FormattingService.Add(new Tuple<OracleSQLPlusISQLCommand, OracleSQLPlusIFormattingService>(new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_COMMENT_SQL, OracleSQLPlusStmtResultType.G_R_NONE, false), comment_cmd_formatter));
        }
        #region INTERFACE METHODS
        /// <summary>
        /// A compound result is split into its children. Any other result, including a compound
        /// command whose payload is not a list, is formatted as one unit.
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            if (IsCompundResult(sqlCommand, result))
            {
                return FormatCompundResults(session, sqlCommand, result);
            }
            return FormatInternal(session, sqlCommand, result);
        }

        /// <summary>
        /// Formats each child result with the child's own Command, not the compound command.
        /// Children whose text is null or empty are dropped, and the rest are joined with newlines.
        /// </summary>
        string FormatCompundResults(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer compundResult)
        {
            List<string> results = new List<string>();
            // A payload that is not a list of result containers leaves the list empty, so the
            // method returns an empty string.
            var childResult = compundResult.Payload as List<OracleSQLPlusIResultContainer>;
            if (childResult != null)
            {
                foreach (OracleSQLPlusIResultContainer result in childResult)
                {
                    // FormatInternal is called once for this emptiness test and again to get the
                    // text that is added.
                    if (!string.IsNullOrEmpty(FormatInternal(session, result.Command, result)))
                    {
                        results.Add(FormatInternal(session, result.Command, result));
                    }
                }
            }
            // With children producing "A", "" and "B", the output is "A" + NewLine + "B". The
            // empty child adds no blank line, and no newline is placed after the last item.
            return (String.Join(Environment.NewLine, results));
        }

        /// <summary>
        /// Both conditions must hold. A compound command carrying an exception or a scalar payload
        /// is formatted as a single result.
        /// </summary>
        bool IsCompundResult(OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            if (sqlCommand is OracleSQLPlusSQLCompoundCommand && result.Payload is List<OracleSQLPlusIResultContainer>)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the formatter for one result and returns its output.
        /// </summary>
        string FormatInternal(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            OracleSQLPlusIFormattingService formatter = null;

            // A result container that also implements the formatting interface formats itself, and
            // the command table is skipped entirely.
            var formattingService = result as OracleSQLPlusIFormattingService;
            if (formattingService != null)
            {
                formatter = formattingService;
            }
            else
            {
                // GetFormatter never returns null, so the call below always has a formatter.
                formatter = GetFormatter(sqlCommand, result);
            }


            return formatter.Format(session, sqlCommand, result);
        }

        #endregion

        /// <summary>
        /// Get appropriate formatter based on the statement type, subtype and resulttype.
        /// </summary>
        /// <param name="sqlCommand"></param>
        public OracleSQLPlusIFormattingService GetFormatter(OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            // A null result gets the simple formatter before sqlCommand is read, so a null command
            // is tolerated in this case only.
            if (result == null)
            {
                return new OracleSQLPlusSimpleFormatter();
            }

            // An exception payload takes priority over every table entry, so any failed command
            // prints its exception message instead of its normal output.
            if (result != null && result.Payload is Exception)
            {
                return new OracleSQLPlusExceptionResultFormatter();
            }

            // First pass: all three of statement type, subtype and result type must equal the
            // template's values. The first entry in registration order wins.
            var formatter = m_FormattingService.Where(item => item.Item1.StmtType == sqlCommand.StmtType && item.Item1.StmtSubType == sqlCommand.StmtSubType && item.Item1.ResultsType == sqlCommand.ResultsType).FirstOrDefault();

            if (formatter == null)
            {
                // Second pass ignores result type. For example, a SQL INSERT command whose result
                // type is not G_R_DML misses the first pass but matches the INSERT entry here and
                // gets the row-count formatter.
                formatter = m_FormattingService.Where(item => item.Item1.StmtType == sqlCommand.StmtType && item.Item1.StmtSubType == sqlCommand.StmtSubType).FirstOrDefault();
            }

            // An unmatched SQL or PL/SQL statement falls back to the generic success formatter. A
            // new instance is created on each call, unlike the shared table entries.
            if (
                (formatter == null)
                && (sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_SQL 
                    || sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_PLSQL))
            {
                return new OracleSQLPlusGenericSuccessFormatter();
            }

            // Any other unmatched statement type, such as a SQL*Plus command missing from the
            // table, falls back to the simple formatter.
            if (formatter == null)
            {
                return new OracleSQLPlusSimpleFormatter();
            }

            // Returns the shared formatter instance stored in the matched entry.
            return formatter.Item2;
        }
    }
}
