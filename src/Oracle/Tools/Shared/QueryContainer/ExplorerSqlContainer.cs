/*
 * Builds the ALL_ERRORS query for a named source object, optionally widened to a second object
 * type.
 */
using System;

namespace Oracle.Tools.Shared.QueryContainer
{
    public class ExplorerSqlContainer
    {
        internal const string SrcTypeErrorsSQL = @"SELECT	SEQUENCE, 
        LINE, 
        POSITION, 
        TEXT, 
        TYPE, 
        MESSAGE_NUMBER, 
        ATTRIBUTE 
FROM		ALL_ERRORS 
WHERE		NAME = :NAME
AND     ((TYPE = :TYPE) <ORCLAUSE>)
AND     OWNER = :SCHEMA 
ORDER BY TYPE, SEQUENCE";
        internal const string SrcTypeErrorsOrClause = @"OR (TYPE = :TYPE1)";
        /// <summary>
        /// The &lt;ORCLAUSE&gt; slot is replaced either way; when true it becomes OR (TYPE =
        /// :TYPE1), so rows of either type are returned and :TYPE1 must be bound as well.
        /// </summary>
        public static string GetSrcTypeErrorsSQL(bool bodyErrorsRequired)
        {
            string sqlString = string.Empty;
            if (bodyErrorsRequired)
            {
                sqlString = SrcTypeErrorsSQL.Replace("<ORCLAUSE>",SrcTypeErrorsOrClause);
            }
            else
            {
                sqlString = SrcTypeErrorsSQL.Replace("<ORCLAUSE>", string.Empty);
            }
            return sqlString;
        }
    }
}
