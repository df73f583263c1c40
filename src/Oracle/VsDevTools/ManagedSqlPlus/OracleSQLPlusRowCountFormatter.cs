/*
 * Formats the row-count message for INSERT, DELETE, UPDATE and MERGE. The result payload's string
 * form is parsed as an integer count, and that count selects either the plural or the single-row
 * format for the command's subtype.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    using System;

    /// <summary>
    /// Formats the row counts. Can be used for DML statements.
    /// </summary>
    class OracleSQLPlusRowCountFormatter : OracleSQLPlusIFormattingService
    {
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            // If the payload is null or its string form does not parse, rows stays 0.
            int rows = 0;
            if (result.Payload != null)
            {
                int.TryParse(result.Payload.ToString(), out rows);
            }

            // The count is passed as argument 0. With an UPDATE and a count of 5, the plural
            // update format gets 5; for a subtype not handled below, the format is empty and only
            // a newline is returned.
            return String.Format(GetFormat(sqlCommand.StmtSubType, rows) + Environment.NewLine, rows);
        }

        /// <summary>
        /// Only a count above 1 takes the plural format. A count of 0 or 1, which includes an
        /// unparsed payload, takes the ONE_ROW format for that subtype.
        /// </summary>
        static string GetFormat(OracleSQLPlusStmtSubType stmtSubType, int rows)
        {
            string format = string.Empty;

            if (stmtSubType == OracleSQLPlusStmtSubType.G_S_INSERT)
            {
               if(rows > 1)
                    format = OracleSQLPlusConstants.NO_OF_ROWS_INSERTED;
               else
                    format = OracleSQLPlusConstants.ONE_ROW_INSERTED;
            }
            else if (stmtSubType == OracleSQLPlusStmtSubType.G_S_DELETE )
            {
                if (rows > 1)
                    format = OracleSQLPlusConstants.NO_OF_ROWS_DELETED;
                else
                    format = OracleSQLPlusConstants.ONE_ROW_DELETED;
            }

            else if (stmtSubType == OracleSQLPlusStmtSubType.G_S_UPDATE)
            {
                if (rows > 1)
                    format = OracleSQLPlusConstants.NO_OFROWS_UPDATED;
                else
                    format = OracleSQLPlusConstants.ONE_ROW_UPDATED;
            }
            else if (stmtSubType == OracleSQLPlusStmtSubType.G_S_MERGE)
            {
                if(rows > 1)
                    format = OracleSQLPlusConstants.NO_OFROWS_MERGED;
                else
                    format = OracleSQLPlusConstants.ONE_ROW_MERGED;
            }

            return format;
        }
    }
}
