using System;
using System.Collections.Generic;
using System.Linq;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET AUTOP[RINT] {ON | OFF}: whether bind variables are printed after the PL/SQL block or EXECUTE that set them
    /// </summary>
    internal class OracleSQLPlusSetAutoPrintCommand : OracleSystemVariableOnOff
    {
        public override string Name => "AUTOPRINT";

        internal static string Keyword => "AUTOP[RINT]";

        /// <summary>
        /// Under AUTOPRINT ON, prints as PRINT does the bind variables that a PL/SQL block (run or run from the buffer),
        /// EXECUTE or CALL referenced; returns the text, ref cursors go to the command's output messages
        /// </summary>
        internal string Print(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            // When the result wraps another result container, the command that actually ran is
            // taken from it rather than the command passed in. Without a wrapped command, the
            // passed command is used.
            OracleSQLPlusISQLCommand run = (result?.Payload as OracleSQLPlusIResultContainer)?.Command ?? command;
            // Only PL/SQL blocks, EXECUTE and CALL print. Every other statement returns empty text
            // even with AUTOPRINT ON.
            if (!IsOn || (run.StmtType != OracleSQLPlusStmtType.G_C_PLSQL && run.StmtSubType != OracleSQLPlusStmtSubType.G_S_EXECUTE
                && run.StmtSubType != OracleSQLPlusStmtSubType.G_S_CALL))
            {
                return string.Empty;
            }

            // For EXECUTE, the bind names are parsed from the statement text. Other kinds use the
            // binds already recorded on the command.
            IEnumerable<object> binds = run.StmtSubType == OracleSQLPlusStmtSubType.G_S_EXECUTE ? OracleSQLPlusScriptParser.GetBinds(run.ModifiedSQL) : run.Binds;
            Dictionary<string, OracleSQLPlusBindVariable> variables = new Dictionary<string, OracleSQLPlusBindVariable>();
            // A null bind list counts as empty. Names with no bind variable defined in the session
            // are dropped.
            foreach (OracleSQLPlusBindVariable variable in (binds ?? Enumerable.Empty<object>()).Select(name => session.GetBindVariable((string)name)).Where(v => v != null))
            {
                // Keys are upper-cased, so a variable referenced twice or in a different case
                // prints once, and the first occurrence wins.
                variables.TryAdd(variable.Name.ToUpperInvariant(), variable);
            }

            // When nothing is left to print, this returns empty text instead of an empty PRINT
            // report.
            if (variables.Count == 0)
            {
                return string.Empty;
            }

            OracleSQLPlusResultContainer print = new OracleSQLPlusResultContainer(command)
            {
                Payload = new Tuple<Dictionary<string, OracleSQLPlusBindVariable>, PrintCommandMode>(variables, PrintCommandMode.Specific)
            };
            return new OracleSQLPlusPrintCommandFormatter().Format(session, command, print);
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            IsOn = (bool)result;
            sQLPLUSSession.SystemVariableManager.SET_AUTOPRINT = this;
        }

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
