/*
 * Produces the ARCHIVE LOG LIST report. Execute first checks the token shape in Parse.
 * GetArchiveLogList then checks the connection and SYSDBA/SYSOPER privilege and, on one DbCommand,
 * runs the log-mode query, the destination lookup and three sequence queries, in that order. The
 * results come back as one seven-item tuple, which Execute prints as label/value lines. The
 * next-sequence-to-archive line is left out when the raw log mode is NOARCHIVELOG.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Lists all archive log
    /// </summary>
    internal class OracleSQLPlusArchiveLogCommand : OracleSQLPlusISQLPlusCommand
    {
        #region Declarations

        /// <summary>
        /// Matches a LOCATION= or SERVICE= prefix, allowing whitespace before the equals sign.
        /// </summary>
        private const string destinationPrefixExpression = @"(((LOCATION)|(SERVICE))\s*=)";

        /// <summary>
        /// The path is a single-quoted string, a double-quoted string, or a run of characters with
        /// no whitespace or quotes. IgnorePatternWhitespace lets the pattern span several lines.
        /// </summary>
        private const string destPathExpression = @"(?<path>(
('[^']*') |
(""[^""']*"") |
([^\s'""]+) ))";

        public static Regex destinationPrefixRegex;

        public static Regex destPathRegex;

        private static string _KeywordRegex;

        public static Regex regex;
        /// <summary>
        /// The label is left-aligned in 40 columns and the value follows, so every value starts at
        /// the same column.
        /// </summary>
        private string format = "{0, -40} {1}";

        // ARCHIVE LOG LIST
        #endregion Declarations

        #region Public Methods
        static OracleSQLPlusArchiveLogCommand()
        {
            destinationPrefixRegex = new Regex(destinationPrefixExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            destPathRegex = new Regex(destPathExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            regex = new Regex(KeywordRegex + "\\s+LIST\\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // Parse runs before anything is queried, so a malformed command never touches the
            // database.
            Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL), iSQLCommand);

            StringBuilder result = new StringBuilder();
            Tuple<string, string, string, decimal, decimal, decimal, string> tuple = GetArchiveLogList(sQLPLUSSession);

            result.AppendLine(string.Format(this.format, OracleSQLPlusConstants.DATABASE_LOG_MODE, tuple.Item1));
            result.AppendLine(string.Format(this.format, OracleSQLPlusConstants.AUTOMATIC_ARCHIVAL, tuple.Item2));
            result.AppendLine(string.Format(this.format, OracleSQLPlusConstants.ARCHIVE_DESTINATION, tuple.Item3));
            result.AppendLine(string.Format(this.format, OracleSQLPlusConstants.OLDEST_ONLINE_LOG_SEQUENCE, tuple.Item4));
            // Item7 is the raw LOG_MODE value, not the display text, so this compares against
            // NOARCHIVELOG as the database returns it.
            if (!string.Equals("NOARCHIVELOG", tuple.Item7, StringComparison.OrdinalIgnoreCase))
            {
                result.AppendLine(string.Format(this.format, OracleSQLPlusConstants.NEXT_LOG_SEQUENCE_TO_ARCHIVE, tuple.Item5));
            }
            
            result.AppendLine(string.Format(this.format, OracleSQLPlusConstants.CURRENT_LOG_SEQUENCE, tuple.Item6));

            return new OracleSQLPlusResultContainer(result.ToString());
        }

        /// <summary>
        /// The method, parses the command text and checks whether the user has invoked required command. Else raises exceptions
        /// </summary>
        /// <param name="commandText"></param>
        private void Parse(string commandText, OracleSQLPlusISQLCommand iSQLCommand)
        {
            // The decision goes by token count. Zero tokens pass. One token goes to the
            // unknown-command handler. Two tokens give the invalid-combination error if they are
            // ARCHIVE LOG, and the unknown-command handler otherwise. Three tokens must be ARCHIVE
            // LOG LIST, ignoring case, or they give the illegal-option error. Four or more give
            // the invalid-combination error.
            List<Token> tokens = OracleSQLPlusHelper.GetTokens(commandText);
            if (tokens.Count > 0)
            {
                if (tokens.Count == 1)
                {
                    OracleSQLPlusHelper.RaiseUnkownCommandException(iSQLCommand, false);
                }
                if (tokens.Count == 2)
                {
                    if (string.Equals(tokens[0].Value, "ARCHIVE", StringComparison.OrdinalIgnoreCase) && string.Equals(tokens[1].Value, "LOG", StringComparison.OrdinalIgnoreCase))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.INVALID_COMBINATION_OF_ARCHIVE_LOG_OPTIONS, null);
                    }
                    else
                    {
                        OracleSQLPlusHelper.RaiseUnkownCommandException(iSQLCommand, false);
                    }
                }
                else if (tokens.Count == 3)
                {
                    if (!string.Equals(tokens[0].Value, "ARCHIVE", StringComparison.OrdinalIgnoreCase) || !string.Equals(tokens[1].Value, "LOG", StringComparison.OrdinalIgnoreCase) || !string.Equals(tokens[2].Value, "LIST", StringComparison.OrdinalIgnoreCase))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ILLEGAL_ARCHIVE_LOG_OPTION, null);
                    }
                }

                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.INVALID_COMBINATION_OF_ARCHIVE_LOG_OPTIONS, null);
                }
            }
        }

        #endregion Methods

        #region Properties

        internal static string Keyword
        {
            get { return "ARCHIVE LOG"; }
        }

        private static string KeywordRegex
        {
            get
            {
                // The pattern is generated on the first read and cached; the static constructor
                // uses it to build regex.
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }

                return _KeywordRegex;
            }

            set
            {
                _KeywordRegex = value;
            }
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Runs three scalar queries on v$log, replacing CommandText each time: the lowest sequence
        /// overall, the lowest not yet archived, and the highest with status CURRENT. They are
        /// returned in that order, each cast straight to decimal.
        /// </summary>
        private static Tuple<decimal, decimal, decimal> GetArchivalLogSequences(DbCommand command)
        {
            command.CommandText = @"SELECT min(sequence#)
                                                              FROM v$log";
            decimal leastSequence = (decimal)command.ExecuteScalar();

            command.CommandText = @"SELECT min(sequence#)
                                                            FROM v$log
                                                            WHERE ARCHIVED='NO'";
            decimal nextArchivableSequence = (decimal)command.ExecuteScalar();

            command.CommandText = @"SELECT max(sequence#)
                                                      FROM v$log
                                                      WHERE status='CURRENT'";
            decimal currentSequence = (decimal)command.ExecuteScalar();

            return new Tuple<decimal, decimal, decimal>(leastSequence,
                                                        nextArchivableSequence,
                                                        currentSequence);
        }

        /// <summary>
        /// Maps V$DATABASE.LOG_MODE to display text. NOARCHIVELOG gives the no-archive text with
        /// DISABLED, ARCHIVELOG gives archive mode with ENABLED, and MANUAL gives archive mode with
        /// DISABLED. Any other value leaves both strings empty. The raw value is returned third.
        /// </summary>
        private static Tuple<string, string, string> GetDatabaseLogMode(DbCommand command)
        {
            command.CommandText = @"SELECT LOG_MODE FROM V$DATABASE";
            string log_mode = (string)command.ExecuteScalar();
            string databaseLogMode;
            string enabled;


            databaseLogMode = string.Empty;
            enabled = string.Empty;

            if (log_mode.Equals("NOARCHIVELOG", StringComparison.OrdinalIgnoreCase))
            {
                databaseLogMode = OracleSQLPlusConstants.NO_ARCHIVE_MODE;
                enabled = OracleSQLPlusConstants.DISABLED;
            }
            else if (log_mode.Equals("ARCHIVELOG", StringComparison.OrdinalIgnoreCase))
            {
                databaseLogMode = OracleSQLPlusConstants.ARCHIVE_LOG_MODE;
                enabled = "ENABLED";
            }
            else if (log_mode.Equals("MANUAL", StringComparison.OrdinalIgnoreCase))
            {
                databaseLogMode = OracleSQLPlusConstants.ARCHIVE_LOG_MODE;
                enabled = OracleSQLPlusConstants.DISABLED;
            }

            return new Tuple<string, string, string>(databaseLogMode, enabled, log_mode);
        }

        /// <summary>
        /// Finds one archive destination, trying sources in order. First come the numbered
        /// log_archive_dest_N parameters whose matching state parameter is ENABLE. Then
        /// log_archive_dest, then the highest dest_id VALID row of v$archive_dest, then the literal
        /// USE_DB_RECOVERY_FILE_DEST. Any value other than that literal goes through
        /// ParseDestination.
        /// </summary>
        private string GetArchivalDestination(DbCommand command)
        {
            DbDataReader rdr = null;
            string archiveDestination = null;
            Dictionary<int?, string> dicValues = new Dictionary<int?, string>();
            Dictionary<int?, string> dicStates = new Dictionary<int?, string>();
            try
            {
                // substr(name,18) skips the 17 characters of "log_archive_dest_", so
                // log_archive_dest_3 yields 3. The NOT LIKE keeps the state parameters out of this
                // list.
                command.CommandText = @"SELECT value,
                                                         to_number(substr(name,18)) num
                                                          FROM v$parameter
                                                          WHERE name LIKE 'log_archive_dest_%'
                                                            AND name NOT LIKE 'log_archive_dest_state%'
                                                          ORDER BY num";

                rdr = command.ExecuteReader();
                int maxNum = 0;


                while (rdr.Read())
                {
                    int num = rdr.GetInt32(1);
                    if (num > maxNum)
                    {
                        maxNum = num;
                    }

                    if (!rdr.IsDBNull(0))
                    {
                        dicValues[num] = rdr.GetString(0);
                    }
                    else
                    {
                        // Null values are stored as empty strings, so every returned number has an
                        // entry.
                        dicValues[num] = string.Empty;
                    }
                }

                // The reader is closed before the same command is reused for the next query.
                rdr.Close();
                rdr.Dispose();
                rdr = null;

                // Here the prefix "log_archive_dest_state_" is 23 characters, so substr(name,24)
                // gives N.
                command.CommandText = @"SELECT value,
                                                               to_number(substr(name,24)) num
                                                              FROM v$parameter
                                                              WHERE name LIKE 'log_archive_dest_state_%'
                                                              ORDER BY num";

                rdr = command.ExecuteReader();
                while (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                    {
                        dicStates[rdr.GetInt32(1)] = rdr.GetString(0);
                    }
                }
                rdr.Close();
                rdr.Dispose();
                rdr = null;

                // Visits numbers from 1 up to the count of value rows and takes the first with a
                // non-empty value and a state equal to ENABLE, ignoring case. If dest_1 is empty
                // and dest_2 is "LOCATION=/arch" and enabled, dest_2 is picked.
                for (int i = 1; i <= dicValues.Count; i++)
                {
                    string value = dicValues[i];
                    string state = dicStates[i];
                    if (!string.IsNullOrEmpty(value) && state != null && state.Equals("ENABLE", StringComparison.CurrentCultureIgnoreCase))
                    {
                        archiveDestination = value;
                        break;
                    }
                }

                if (archiveDestination == null)
                {
                    command.CommandText = @"SELECT value
                                                                      FROM v$parameter
                                                                      WHERE name = 'log_archive_dest'
                                                                        AND value IS NOT NULL";
                    string text = (string)command.ExecuteScalar();
                    if (!string.IsNullOrEmpty(text))
                    {
                        archiveDestination = text;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(archiveDestination))
                        {
                            command.CommandText = @"SELECT destination
                                                                                  FROM v$archive_dest
                                                                                  WHERE destination IS NOT NULL
                                                                                    AND status = 'VALID'
                                                                                  ORDER BY dest_id DESC";
                            // ExecuteScalar returns the first row, which the descending order
                            // makes the highest dest_id.
                            text = (string)command.ExecuteScalar();
                            archiveDestination = text;
                        }

                        if (string.IsNullOrEmpty(archiveDestination))
                        {
                            archiveDestination = "USE_DB_RECOVERY_FILE_DEST";
                        }
                    }
                }
                // The fallback literal is returned as it is; real values are cut down to their
                // path.
                if (archiveDestination != null && !archiveDestination.Equals("USE_DB_RECOVERY_FILE_DEST"))
                {
                    archiveDestination = ParseDestination(archiveDestination);
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Disposes a reader that is still open because a query or read threw.
                if (rdr != null)
                {
                    rdr.Dispose();
                    rdr = null;
                }
            }

            return archiveDestination;
        }

        private Tuple<string, string, string, decimal, decimal, decimal, string> GetArchiveLogList(OracleSQLPlusSession sQLPLUSSession)
        {
            // The connection and privilege checks run before any command is created.
            OracleSQLPlusHelper.ValidateConnection(sQLPLUSSession);
            OracleSQLPlusHelper.IsSYSDBAorSYSOPER(sQLPLUSSession.UilConn, sQLPLUSSession.Provider);

            DbCommand command = null;
            try
            {
                // One command serves every query: each helper overwrites CommandText, and the
                // finally block disposes it even when a query throws.
                command = sQLPLUSSession.UilConn.CreateCommand(sQLPLUSSession);
                Tuple<string, string, string> log_mode = GetDatabaseLogMode(command);
                string databaseLogMode = log_mode.Item1;
                string enabled = log_mode.Item2;
                string logMode = log_mode.Item3;
                string archiveDestination = GetArchivalDestination(command);
                Tuple<decimal, decimal, decimal> sequences = GetArchivalLogSequences(command);
                decimal leastSequence = sequences.Item1;
                decimal nextArchivableSequence = sequences.Item2;
                decimal currentSequence = sequences.Item3;

                // Tuple order: display mode, archival enabled text, destination, oldest,
                // next-to-archive and current sequences, raw log mode.
                return new Tuple<string, string, string, decimal, decimal, decimal, string>(databaseLogMode, enabled, archiveDestination,
                                                                     leastSequence, nextArchivableSequence, currentSequence, logMode);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
        }

        /// <summary>
        /// Cuts off everything up to and including a LOCATION= or SERVICE= prefix, then keeps the
        /// first path match. "LOCATION=/u01/arch VALID_FOR=(ALL_LOGFILES)" becomes "/u01/arch".
        /// "SERVICE = stby" becomes "stby", because the space left after the prefix cannot start a
        /// match. A quoted path keeps its quotes, and input that matches neither regex comes back
        /// unchanged.
        /// </summary>
        private string ParseDestination(string logFileDest)
        {
            //Destination string that should be returned
            string newDest = logFileDest;

            //Remove LOCATION AND SERVICE prefix
            Match match = destinationPrefixRegex.Match(logFileDest);
            if (match.Success)
            {
                newDest = logFileDest.Substring(match.Index + match.Length);
            }

            //Get Path from file Dest  Path Expression
            match = null;
            match = destPathRegex.Match(newDest);
            if (match.Success)
            {
                newDest = match.Value;
            }

            //return the result
            return newDest;
        }

        #endregion Private Methods
    }
}
