using System;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Error of the SQL*Plus engine itself (not of the database), with its error code
    /// </summary>
    internal class OracleSQLPlusException : Exception
    {
        /// <summary>
        /// Creates the exception with its message
        /// </summary>
        public OracleSQLPlusException(string message) : base(message)
        {
        }

        /// <summary>
        /// The engine's code of the error
        /// </summary>
        public OracleSQLPlusErrorCode ErrorCode { get; set; }
    }
}
