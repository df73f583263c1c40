/*
 * Returns the Message of the Exception held in Payload, followed by a newline.
 */
using System;


namespace Oracle.VsDevTools.ManagedSqlPlus
{
    class OracleSQLPlusExceptionResultFormatter : OracleSQLPlusIFormattingService
    {
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            return ((Exception)result.Payload).Message + System.Environment.NewLine;
        }
    }
}
