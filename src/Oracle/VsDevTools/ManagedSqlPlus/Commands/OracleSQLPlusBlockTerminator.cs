/*
 * Handles a line holding the block terminator. Execute only checks that the trimmed command text
 * is exactly "." and returns an empty result; anything else is passed to the unknown-command
 * handler.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Character represents Block Terminator
    /// </summary>
    internal class OracleSQLPlusBlockTerminator : OracleSQLPlusISQLPlusCommand
    {
        #region Public Methods
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            //================
            // Validations
            //================
            ValidateCommand(iSQLCommand);
            return new OracleSQLPlusResultContainer(string.Empty);
        }

        private void ValidateCommand(OracleSQLPlusISQLCommand iSQLCommand)
        {
            // Surrounding whitespace is ignored, so " . " passes but ".x" does not.
            if (iSQLCommand.ModifiedSQL.Trim() != ".")
            {
                OracleSQLPlusHelper.RaiseUnkownCommandException(iSQLCommand, true);
            }
        }

        #endregion Public Methods
    }
}
