/*
 * Contract for one parsed script command, carrying its original, modified and display SQL, line
 * and column positions, statement classification, binds, substitution variables and output
 * messages. Execution goes through PreExecute, Execute and PostExecute, each given the session;
 * Execute returns a result container, which is the type PostExecute takes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Oracle.Tools.Shared.Stackparser;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal interface OracleSQLPlusISQLCommand
    {

        Exception UnsupportedReason { get; set; }
        IList<object> Binds { get; set; }
        bool CreateCmd { get; }
        bool CreatePLSQLCmd { get; }
        bool CreateSQLCmd { get; }
        /// <summary>
        /// StartLine, EndLine and Lines are each settable on their own, so nothing in this contract
        /// keeps them consistent.
        /// </summary>
        int EndLine { get; set; }
        bool Executable { get; set; }
        bool IsComment { get; }
        int Lines { get; set; }
        string ModifiedSQL { get; set; }
        OracleSQLPlusStmtResultType ResultsType { get; set; }
        bool Runnable { get; set; }
        string Sql { get; set; }
        string SQLOrig { get; set; }
        bool SqlPlusSetCmd { get; }
        int StartLine { get; set; }
        int AbsoluteStartLine { get; set; }
        int AbsoluteStartColumn { get; set; }
        string ScriptPath { get; }
        string StatementTerminator { get; }
        OracleSQLPlusStmtType StmtClass { get; set; }
        OracleSQLPlusStmtSubType StmtId { get; set; }
        string StmtProperty { get; }
        OracleSQLPlusStmtSubType StmtSubType { get; set; }
        OracleSQLPlusStmtType StmtType { get; set; }
        bool CanExecute { get; set; }
        bool SupportsSubstitution { get; }


        void addBind(object o);
        /// <summary>
        /// Untyped property access by string key; values come back as object, so callers must cast.
        /// </summary>
        object getProperty(string key);
        void setProperty(string key, object value);
        string ToString();

        /// <summary>
        /// Substitution variables are kept as an ordered list of key and list pairs, so a key may
        /// repeat, unlike in a dictionary.
        /// </summary>
        List<KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>>> substitutionVariables { get; set; }
        void PreExecute(OracleSQLPlusSession session);
        void PostExecute(OracleSQLPlusSession session, OracleSQLPlusIResultContainer result);
        OracleSQLPlusIResultContainer Execute(OracleSQLPlusSession session);

        string DisplaySQL { get; set; }
        bool NestedCommand { get; set; }

        string Id { get; set; }
        ScriptExecutionMessageType Type { get; set; }
        QueryInfo LinkQueryInfo { get; set; }
        bool Unsupported { get; set; }
        StringBuilder ResultsToShowAfterCommandStatusOutput { get; }
        bool IsUserInputNeeded { get; set; }
        bool BatchCommandOutput { get; }

        /// <summary>
        /// The interface exposes output messages read-only and offers AddOutputMessages and
        /// ClearOutputMessages as its way to change them.
        /// </summary>
        System.Collections.Generic.IReadOnlyList<IOutputItem> OutputMessages { get; }

        void AddOutputMessages(IOutputItem dataEventParams);
        void ClearOutputMessages();
    }
}
