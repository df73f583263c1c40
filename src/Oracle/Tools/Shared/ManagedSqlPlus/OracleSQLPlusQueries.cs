/*
 * Fixed SQL and PL/SQL texts for an Oracle session: current user and statistics, password change,
 * archive-log inspection, error-log table creation and insertion, and version and option banners.
 * Most are String.Format templates whose numbered placeholders the caller fills; the error-log
 * insert uses named bind variables instead. GetDBOptionsQuery is the only logic: it turns
 * SUPPORTED_DB_OPTIONS into a quoted IN list and appends it to the option query picked by database
 * version.
 */
namespace Oracle.Tools.Shared.ManagedSqlPlus
{
    using System;
    using Oracle.Management.Omo;

    internal class OracleSQLPlusQueries
    {
        /// <summary>
        /// {0} must hold complete statements ending in semicolons: 'x := 1;' becomes 'BEGIN x := 1;
        /// END;'.
        /// </summary>
        internal const string EXECUTE_COMMAND_CODE_BLOCK = "BEGIN {0} END;";

        internal const string CURRENT_USER_QUERY = @"SELECT user Current_User
                                                FROM dual";

        internal const string SET_SERVER_OUTPUT_COMMAND_TEXT = @"BEGIN DBMS_OUTPUT.DISABLE; DBMS_OUTPUT.PUT(''); END;";

        /// <summary>
        /// Joins the session's statistic values to their names on statistic# and keeps the eleven
        /// listed names. There is no ORDER BY, so row order is not fixed and rows have to be
        /// matched by NAME.
        /// </summary>
        internal const string STATS_QUERY = @"SELECT
                                               v$MYSTAT.VALUE,
                                               V$STATNAME.NAME
                                          FROM V$STATNAME,
                                               v$MYSTAT
                                          WHERE V$STATNAME.NAME IN ('recursive calls',
                                          'db block gets',
                                          'consistent gets',
                                          'physical reads',
                                          'redo size',
                                          'bytes sent via SQL*Net to client',
                                          'bytes received via SQL*Net from client',
                                          'SQL*Net roundtrips to/from client',
                                          'sorts (memory)',
                                          'sorts (disk)',
                                          'rows processed')
                                          AND   v$MYSTAT.statistic# = V$STATNAME.statistic#";

        /// <summary>
        /// The user name is double-quoted, so it is used exactly as given, case included; {1} is
        /// inserted unquoted.
        /// </summary>
        internal const string CHANGE_PWORD_QUERY = "ALTER USER \"{0}\" IDENTIFIED BY {1}";

        internal const string GET_ARCHIVE_LOG_MODE = @"SELECT LOG_MODE FROM V$DATABASE";

        /// <summary>
        /// 'log_archive_dest_' is 17 characters long, so substr from 18 gives the suffix:
        /// 'log_archive_dest_3' sorts as 3. The NOT LIKE drops the state parameters, which
        /// GET_ARCHIVE_LOG_DESTINATION_STATE reads.
        /// </summary>
        internal const string GET_ARCHIVE_LOG_DESTINATION = @"SELECT value,
                                                         to_number(substr(name,18)) num
                                                          FROM v$parameter
                                                          WHERE name LIKE 'log_archive_dest_%'
                                                            AND name NOT LIKE 'log_archive_dest_state%'
                                                          ORDER BY num";

        /// <summary>
        /// 'log_archive_dest_state_' is 23 characters long, so substr from 24 gives the same
        /// numeric num key that GET_ARCHIVE_LOG_DESTINATION returns.
        /// </summary>
        internal const string GET_ARCHIVE_LOG_DESTINATION_STATE = @"SELECT value,
                                                               to_number(substr(name,24)) num
                                                              FROM v$parameter
                                                              WHERE name LIKE 'log_archive_dest_state_%'
                                                              ORDER BY num";

        /// <summary>
        /// Reads only the unsuffixed parameter and returns no row when it is unset.
        /// </summary>
        internal const string GET_ARCHIVE_LOG_DESTINATION_PRECISE_QUERY =
            @"SELECT value
                                                                      FROM v$parameter
                                                                      WHERE name = 'log_archive_dest'
                                                                        AND value IS NOT NULL";

        /// <summary>
        /// The three sequence queries return the lowest sequence overall, the lowest not yet
        /// archived and the highest with CURRENT status. As aggregates, each returns one row, NULL
        /// when nothing matches.
        /// </summary>
        internal const string GET_OLDEST_ONLINE_LOG_SEQUENCE = @"SELECT min(sequence#)
                                                              FROM v$log";

        internal const string GET_NEXT_LOG_SEQUENCE_TO_ARCHIVE = @"SELECT min(sequence#)
                                                            FROM v$log
                                                            WHERE ARCHIVED='NO'";

        internal const string GET_CURRENT_LOG_SEQUENCE = @"SELECT max(sequence#)
                                                      FROM v$log
                                                      WHERE status='CURRENT'";

        /// <summary>
        /// {0} and {1} are joined by a space inside the quoted XQuery text; {2} follows the closing
        /// quote.
        /// </summary>
        internal const string XQUERY = "SELECT COLUMN_VALUE FROM XMLTABLE('{0} {1}' {2})";

        /// <summary>
        /// Keeps only VALID destinations that have a value, highest dest_id first.
        /// </summary>
        internal const string GET_ARCHIVE_LOG_DESTINATION_VIEW_ARCHIVE_DESTINATION =
            @"SELECT destination
                                                                                  FROM v$archive_dest
                                                                                  WHERE destination IS NOT NULL
                                                                                    AND status = 'VALID'
                                                                                  ORDER BY dest_id DESC";
        internal const string DROP_TABLE = "Drop Table {0}.{1}";

        /// <summary>
        /// {1} and {2} are comma lists that must pair each column with its value in the same order.
        /// </summary>
        internal const string INSERT_QUERY_FORMAT = "INSERT INTO {0} ({1}) VALUES ({2})";

        internal const string SET_FLAGGER_COMMAND_TEXT = "ALTER SESSION SET FLAGGER = {0}";

        /// <summary>
        /// The text of the TRUNCATE TABLE command
        /// </summary>
        internal const string TRUNCATE_TABLE = "TRUNCATE TABLE {0}.{1}";

        /// <summary>
        /// The owner in {0} is quoted and the table name is fixed; these six columns are the ones
        /// INSERT_SPERROR_LOG fills.
        /// </summary>
        internal const string CREATE_TABLE_SPERRORLOG =
            @"CREATE TABLE ""{0}"".""SPERRORLOG"" (	
                                                            ""USERNAME"" VARCHAR2(256),
	                                                          ""TIMESTAMP"" TIMESTAMP(6),  
                                                            ""SCRIPT"" CLOB,
	                                                          ""IDENTIFIER"" VARCHAR2(256),
	                                                          ""MESSAGE"" CLOB,
	                                                          ""STATEMENT"" CLOB
                                                             )";

        /// <summary>
        /// The ON and OFF texts differ only in the level value.
        /// </summary>
        internal const string SET_XMLOPTIMIZATIONCHECK_COMMAND_TEXT_ON =
            "ALTER SESSION SET events ='19021 trace name context forever, level 0x1'";
        internal const string SET_XMLOPTIMIZATIONCHECK_COMMAND_TEXT_OFF =
            "ALTER SESSION SET events ='19021 trace name context forever, level 0x0'";

        /// <summary>
        /// Schema and table are quoted placeholders, and the values come from six named binds the
        /// caller must supply. The unquoted column names fold to upper case and so match the quoted
        /// upper-case columns of CREATE_TABLE_SPERRORLOG.
        /// </summary>
        internal const string INSERT_SPERROR_LOG = @"INSERT INTO ""{0}"".""{1}"" (
	                                                      USERNAME,
	                                                      TIMESTAMP,
	                                                      SCRIPT,
	                                                      IDENTIFIER,
	                                                      MESSAGE,
	                                                      STATEMENT
	                                                      )
                                                      VALUES (
	                                                      :USERNAME,
	                                                      :TIMESTAMP,
	                                                      :SCRIPT,
	                                                      :IDENTIFIER,
	                                                      :MESSAGE,
	                                                      :STATEMENT
	                                                      )";
        /// <summary>
        /// Each entry is compared with UPPER(TRIM(PARAMETER)), so entries must be upper case to
        /// match.
        /// </summary>
        internal static string[] SUPPORTED_DB_OPTIONS = { "PARTITIONING", "OLAP", "DATA MINING", 
                                                            "ADVANCED ANALYTICS", "REAL APPLICATION TESTING" };

        /// <summary>
        /// The 12 variant adds CON_ID = 0, a column the below-12 text does not reference.
        /// </summary>
        internal const string GET__ORACLE_VERSION_BANNER_12 = @"SELECT BANNER
FROM   V$VERSION
WHERE  TRIM(UPPER(BANNER)) LIKE 'ORACLE%'
AND    CON_ID = 0";

        internal const string GET__ORACLE_VERSION_BANNER_BELOW_12 = @"SELECT BANNER
FROM   V$VERSION
WHERE  TRIM(UPPER(BANNER)) LIKE 'ORACLE%'";

        /// <summary>
        /// Both option queries end in 'IN ' so that GetDBOptionsQuery can append its parenthesised
        /// list.
        /// </summary>
        internal const string GET_ORACLE_OPTION_BANNER_12 = @"SELECT PARAMETER
FROM   V$OPTION
WHERE  CON_ID = 0
AND    UPPER(TRIM(VALUE)) = 'TRUE'
AND    UPPER(TRIM(PARAMETER)) IN ";

        internal const string GET_ORACLE_OPTION_BANNER_BELOW_12 = @"SELECT PARAMETER
FROM   V$OPTION
WHERE  UPPER(TRIM(VALUE)) = 'TRUE'
AND    UPPER(TRIM(PARAMETER)) IN ";

        /// <summary>
        /// Builds "( 'PARTITIONING', 'OLAP', ...)" from SUPPORTED_DB_OPTIONS: the first item gets
        /// only a leading space and later items get ', '. Versions at or above Ora12g get the
        /// CON_ID-filtered query, and older ones get the other query.
        /// </summary>
        internal static String GetDBOptionsQuery(DatabaseVersion dbVer)
        {
            String queryStr = "(";
            Boolean first = true;

            foreach (String option in SUPPORTED_DB_OPTIONS)
            {
                if (first)
                {
                    queryStr = String.Format("{0} '{1}'", queryStr, option);
                    first = false;
                }
                else
                {
                    queryStr = String.Format("{0}, '{1}'", queryStr, option);
                }
            }

            // With an empty array the list is just '()'.
            queryStr = queryStr + ")";

            if (dbVer >= DatabaseVersion.Ora12g)
            {
                return GET_ORACLE_OPTION_BANNER_12 + queryStr;
            }
            else
            {
                return GET_ORACLE_OPTION_BANNER_BELOW_12 + queryStr;
            }
        }
    }
}
