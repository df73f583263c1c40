/*
 * Implements the ERRORLOGGING system variable. Parse turns the command text into a nested tuple
 * holding the on flag, the table spec, the truncate flag and the identifier. SetValues copies that
 * tuple onto this instance and stores the instance on the session as SET_ERRORLOGGING. While
 * turning logging on, ProvisionTable finds the named table, falls back to SPERRORLOG, or creates
 * SPERRORLOG, and truncates an existing table when asked. LogException later reuses ProvisionTable
 * without truncation and inserts one row per SQL or SQLPLUS exception through parameters built by
 * AddCommandParameter. A failure while provisioning or logging sets On back to false before the
 * exception is rethrown.
 */
using System;
using System.Data.Common;
using Oracle.Management.Omo;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    ///  This class contains the property and methods for SET ERRORLOGGING  command
    /// </summary>
    internal class OracleSQLPlusSetErrorLoggingCommand : OracleSQLPlusISystemVariable
    {
        /// <summary>
        /// Cached keyword pattern shared by all instances; the KeywordRegex getter fills it lazily
        /// on first read.
        /// </summary>
        private static string _KeywordRegex;
        /// <summary>
        /// Name representation of SET ERRORLOGGING COMMAND
        /// </summary>
        public override string Name
        {
            get { return "ERRORLOGGING"; }
        }
        /// <summary>
        /// Keyword to be used in Command Reference Page
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "ERRORL[OGGING]";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                // A null or empty cache triggers a rebuild from Keyword, so assigning null or
                // empty through the setter forces regeneration on the next read.
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetErrorLoggingCommand.Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public OracleSQLPlusSetErrorLoggingCommand()
        {
            // A new instance starts with logging off, so LogException does nothing until SetValues
            // turns it on.
            this.On = false;
        }
        /// <summary>
        /// Method to set the Session properties for ERRORLOGGING command
        /// </summary>
        /// <param name="parsingResult"></param>
        /// <param name="sQLPLUSSession"></param>

        protected override void SetValues(OracleSQLPlusISQLCommand command, object parsingResult, OracleSQLPlusSession sQLPLUSSession)
        {
            // The shape must match exactly what Parse returns: (On, (IsTableSpecified, schema,
            // table), Truncate, (IsIdentifier, identifier)). Any other object gives null here and
            // leaves every property unchanged, but the finally block still stores this instance on
            // the session.
            Tuple<bool, Tuple<bool, string, string>, bool, Tuple<bool, string>> result = parsingResult as Tuple<bool, Tuple<bool, string, string>, bool, Tuple<bool, string>>;
            if (result != null)
            {
                this.On = result.Item1;
                this.IsTableSpecified = result.Item2.Item1;
                this.SchemaName = result.Item2.Item2;
                // Without a TABLE clause the table defaults to SPERRORLOG. For example, plain SET
                // ERRORLOGGING ON gives IsTableSpecified false, TableName SPERRORLOG and the empty
                // SchemaName that Parse produced.
                this.TableName = IsTableSpecified ? result.Item2.Item3 : OracleSQLPlusConstants.SPERRORLOG;
                this.Truncate = result.Item3;
                this.IsIdentifier = result.Item4.Item1;
                // Identifier is null rather than empty when no IDENTIFIER clause was given, so
                // LogException binds null to the IDENTIFIER column.
                this.Identifier = IsIdentifier ? result.Item4.Item2 : null;

            }
            try
            {
                // Provisioning runs only when logging is being switched on, and truncation happens
                // here, once per SET command, not once per logged error. The table name that
                // ProvisionTable returns is not kept.
                if (this.On) ProvisionTable(this, sQLPLUSSession, this.Truncate);
            }
            catch (Exception)
            {
                // On failure the variable ends up reported as off, and the original exception
                // still reaches the caller.
                this.On = false;
                throw;
            }
            finally
            {
                // Runs whether provisioning succeeded, failed or was skipped, so the session
                // always receives this instance, possibly with On reset to false.
                sQLPLUSSession.SET_ERRORLOGGING = this;
            }
        }

        /// <summary>
        /// This method validates the destination table specified and creates a table if necessary and
        /// returns the table name where errors are to be logged.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="sQLPLUSSession"></param>
        /// <param name="truncate">Whether an existing table is emptied first: on SET ERRORLOGGING ... TRUNCATE, not for each logged error</param>
        /// <returns>Error Logging Table</returns>
        private string ProvisionTable(OracleSQLPlusSetErrorLoggingCommand command, OracleSQLPlusSession sQLPLUSSession, bool truncate)
        {
            string errorLoggingTableName = string.Empty;
            OracleSQLPlusHelper.ValidateConnection(sQLPLUSSession);
            string schemaName = command.SchemaName;
            // With no schema given, the case-processed USER ID value from the connection string
            // names the schema used for TRUNCATE and CREATE. The TableExists checks below still
            // receive command.SchemaName, which may be empty.
            if (string.IsNullOrEmpty(schemaName))
            { schemaName = OracleSQLPlusHelper.ProcessCharacterCase(OracleSQLPlusHelper.GetPropertyFromConnectionString("USER ID", sQLPLUSSession.UilConn.ConnectionString)); }
            // One command object is reused for whichever TRUNCATE or CREATE statement the branch
            // below runs.
            DbCommand dbCommand = sQLPLUSSession.UilConn.CreateCommand(Session);
            // First choice is the table in command.TableName, which is the user's table or
            // SPERRORLOG when none was specified.
            if (OracleSQLPlusHelper.TableExists(sQLPLUSSession.UilConn, command.SchemaName, command.TableName, sQLPLUSSession))
            {
                errorLoggingTableName = command.TableName;
                if (truncate)
                {
                    // this.TableName is used here; both callers pass this as command, so it is the
                    // same name that was just checked.
                    TruncateTable(dbCommand, schemaName, this.TableName);
                }

            }
                else if (OracleSQLPlusHelper.TableExists(sQLPLUSSession.UilConn, command.SchemaName, OracleSQLPlusConstants.SPERRORLOG, sQLPLUSSession))
                {
                    errorLoggingTableName = OracleSQLPlusConstants.SPERRORLOG;
                    if (truncate)
                    {
                        TruncateTable(dbCommand, schemaName, OracleSQLPlusConstants.SPERRORLOG);
                }
            }
        
            else
            {
                // Neither table exists, so SPERRORLOG is created; a user-named table is never
                // created by this method.
                errorLoggingTableName = OracleSQLPlusConstants.SPERRORLOG;
                // The schema is case-processed and stripped of existing quotes, then re-quoted.
                // This gives "schema"."SPERRORLOG", or just "SPERRORLOG" when the resolved schema
                // is blank.
                string tableName = string.IsNullOrWhiteSpace(schemaName) ? string.Format("\"{0}\"", OracleSQLPlusConstants.SPERRORLOG) : string.Format("\"{0}\".\"{1}\"", OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(OracleSQLPlusHelper.ProcessCharacterCase(schemaName)), OracleSQLPlusConstants.SPERRORLOG);
                // The six columns match the six parameters that LogException binds, in the same
                // order.
                dbCommand.CommandText = string.Format(@"CREATE TABLE {0} (	
                                                            ""USERNAME"" VARCHAR2(256),
	                                                          ""TIMESTAMP"" TIMESTAMP(6),  
                                                            ""SCRIPT"" CLOB,
	                                                          ""IDENTIFIER"" VARCHAR2(256),
	                                                          ""MESSAGE"" CLOB,
	                                                          ""STATEMENT"" CLOB
                                                             )", tableName);
                dbCommand.ExecuteNonQuery();
            }

            return errorLoggingTableName;
        }

        /// <summary>
        /// This method executes a truncate table statement on the destination table specified by the user 
        /// </summary>
        /// <param name="dbcommand"></param>
        /// <param name="schemaName"></param>
        /// <param name="tableName"></param>
        private void TruncateTable(DbCommand dbcommand, string schemaName, string tableName)
        {
            // Names here are case-processed and stripped of quotes but not re-quoted, giving
            // schema.table, or just the table when no schema is known.
            string fullyQualifiedTableName = string.IsNullOrWhiteSpace(schemaName) ? OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(OracleSQLPlusHelper.ProcessCharacterCase(tableName)) : OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(OracleSQLPlusHelper.ProcessCharacterCase(schemaName)) + OracleSQLPlusConstants.DOT + OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(OracleSQLPlusHelper.ProcessCharacterCase(tableName));
            dbcommand.CommandText = string.Format(@"TRUNCATE TABLE {0}", fullyQualifiedTableName);
            dbcommand.ExecuteNonQuery();
        }

        /// <summary>
        /// This method displays the value of ERRORLOGGING variable in the session
        /// </summary>
        /// <returns></returns>

        public override string ToString()
        {
            String setErrorLoggingCommandString = string.Empty;
            if (this.On)
            {
                // Pieces are appended in this order: ON, TABLE, the optional schema with DOT, the
                // table, TRUNCATE if set, then IDENTIFIER and its value if set. Each piece is
                // followed by SPACE, except the identifier value at the end.
                setErrorLoggingCommandString = string.Format(OracleSQLPlusConstants.ERRORLOGGING_SHOW_MESSAGE, OracleSQLPlusConstants.ON);
                setErrorLoggingCommandString = setErrorLoggingCommandString + OracleSQLPlusConstants.SPACE;
                setErrorLoggingCommandString = setErrorLoggingCommandString + OracleSQLPlusConstants.TABLE.ToUpperInvariant();
                setErrorLoggingCommandString = setErrorLoggingCommandString + OracleSQLPlusConstants.SPACE;
                if (!String.IsNullOrEmpty(this.SchemaName))
                {
                    setErrorLoggingCommandString = setErrorLoggingCommandString + this.SchemaName + OracleSQLPlusConstants.DOT + OracleSQLPlusConstants.SPACE;
                }
                setErrorLoggingCommandString = setErrorLoggingCommandString + this.TableName + OracleSQLPlusConstants.SPACE;
                if (this.Truncate)
                {
                    setErrorLoggingCommandString = setErrorLoggingCommandString + OracleSQLPlusConstants.TRUNCATE + OracleSQLPlusConstants.SPACE;
                }
                if (this.IsIdentifier)
                {
                    setErrorLoggingCommandString = setErrorLoggingCommandString + OracleSQLPlusConstants.IDENTIFIER.ToUpperInvariant();
                    setErrorLoggingCommandString = setErrorLoggingCommandString + OracleSQLPlusConstants.SPACE;
                    setErrorLoggingCommandString = setErrorLoggingCommandString + this.Identifier;
                }
            }
            else
            {
                // When off, only the OFF form is shown; table, truncate and identifier settings
                // are kept but not displayed.
                setErrorLoggingCommandString = string.Format(OracleSQLPlusConstants.ERRORLOGGING_SHOW_MESSAGE, OracleSQLPlusConstants.OFF);
            }
            return setErrorLoggingCommandString;
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            bool isTableSpecified = false;
            bool isTruncate = false;
            bool isIdentifier = false;
            string tableName = string.Empty;
            string schemaName = string.Empty;
            string identifier = string.Empty;
            OracleSQLPlusCommandParser optionparser = new OracleSQLPlusCommandParser();
            // Options are read by position: 0 is ON/OFF, 1 is the table, 2 is TRUNCATE and 3 is
            // IDENTIFIER. A null MatchedPossibility means that option was absent from the text.
            OracleSQLPlusCommandParseResult parseResult = optionparser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
            // An absent first option means off. Otherwise only a true result turns logging on, so
            // text that ValidateOnOffCOMMAND does not recognize (null) also counts as off.
            bool isOn = (parseResult.OptionResults[0].MatchedPossibility == null) ? false : OracleSQLPlusHelper.ValidateOnOffCOMMAND(parseResult.OptionResults[0].Result) == true;
            if (parseResult.OptionResults[1].MatchedPossibility != null)
            {

                isTableSpecified = true;
                // Splits an optional schema prefix from the table name; both parts then get the
                // same case processing.
                OracleSQLPlusHelper.GetSchemaAndTableName(parseResult.OptionResults[1].Result, out schemaName, out tableName);
                schemaName = OracleSQLPlusHelper.ProcessCharacterCase(schemaName);
                tableName = OracleSQLPlusHelper.ProcessCharacterCase(tableName);
            }

            // TRUNCATE counts only when the third option's text equals TRUNCATE, ignoring case.
            isTruncate = (parseResult.OptionResults[2].MatchedPossibility == null) ? false : parseResult.OptionResults[2].Result.Equals(OracleSQLPlusConstants.TRUNCATE, StringComparison.InvariantCultureIgnoreCase);

            if (parseResult.OptionResults[3].MatchedPossibility != null)
            {

                isIdentifier = true;
                identifier = parseResult.OptionResults[3].Result;
            }
            // Captured as a lambda so the next command's start index in the parsed text can be
            // read after Parse returns.
            this.GetNextCommandStartIndex = (() => parseResult.NextCommandIndex);
            return new Tuple<bool, Tuple<bool, string, string>, bool, Tuple<bool, string>>(isOn, new Tuple<bool, string, string>(isTableSpecified, schemaName, tableName), isTruncate, new Tuple<bool, string>(isIdentifier, identifier));
        }
        /// <summary>
        /// Gets or sets ON flag
        /// </summary>
        public bool On { get; set; }
        /// <summary>
        /// Gets or sets the IsTableSpecified
        /// </summary>
        public bool IsTableSpecified { get; set; }
        /// <summary>
        /// Gets or sets Schema
        /// </summary>
        public string SchemaName { get; set; }
        /// <summary>
        /// Gets or sets Table Name
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Gets or sets the Truncate
        /// </summary>
        public bool Truncate { get; set; }
        /// <summary>
        /// Gets or sets the IsIdentifier
        /// </summary>
        public bool IsIdentifier { get; set; }
        /// <summary>
        /// Gets or sets the Identifier
        /// </summary>
        public string Identifier { get; set; }
        /// <summary>
        /// This method does the work of logging the error
        /// </summary>
        /// <param name="ex"></param>
        internal void LogException(Exception ex, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusSession oracleSQLPlusSession)
        {
            // When off, exceptions are neither inspected nor logged.
            if (this.On)
            {
                try
                {
                    OracleSQLPlusExceptionType exceptionType = OracleSQLPlusHelper.GetExceptionType(ex);
                    // Only SQL and SQLPLUS exception types produce a row; any other type returns
                    // without touching the database.
                    if (exceptionType == OracleSQLPlusExceptionType.SQL || exceptionType == OracleSQLPlusExceptionType.SQLPLUS)
                    {
                        // Re-runs provisioning for every logged error with truncate false. The
                        // target is re-checked each time, and SPERRORLOG is created if neither
                        // table exists.
                        string tableName = ProvisionTable(this, oracleSQLPlusSession, false);
                        string schemaName = this.SchemaName;
                        if (String.IsNullOrEmpty(schemaName))
                        { schemaName = OracleSQLPlusHelper.GetPropertyFromConnectionString("USER ID", oracleSQLPlusSession.UilConn.ConnectionString); }
                        DbCommand dbCommand = oracleSQLPlusSession.UilConn.CreateCommand(Session);
                        // Schema and table are stripped of quotes and then double-quoted into the
                        // INSERT. Every value goes through named bind parameters, so message and
                        // statement text are not spliced into the SQL.
                        string insertCommandText = string.Format(@"INSERT INTO ""{0}"".""{1}"" (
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
	                                                      )", OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(OracleSQLPlusHelper.ProcessCharacterCase(schemaName)), OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(OracleSQLPlusHelper.ProcessCharacterCase(tableName)));
                        dbCommand.CommandText = insertCommandText;
                        AddCommandParameter(OracleSQLPlusConstants.USERNAME, schemaName, OracleSQLPlusConstants.VARCHAR2, dbCommand, oracleSQLPlusSession);
                        // The timestamp is UTC, not the client's local time.
                        AddCommandParameter(OracleSQLPlusConstants.TIMESTAMP, DateTime.UtcNow, OracleSQLPlusConstants.TIMESTAMP, dbCommand, oracleSQLPlusSession);
                        AddCommandParameter(OracleSQLPlusConstants.SCRIPT, oracleSQLPlusSession.CurrentExecutingScriptName, OracleSQLPlusConstants.CLOB, dbCommand, oracleSQLPlusSession);
                        AddCommandParameter(OracleSQLPlusConstants.IDENTIFIER, this.Identifier, OracleSQLPlusConstants.VARCHAR2, dbCommand, oracleSQLPlusSession);
                        AddCommandParameter(OracleSQLPlusConstants.MESSAGE, ex.Message, OracleSQLPlusConstants.CLOB, dbCommand, oracleSQLPlusSession);
                        AddCommandParameter(OracleSQLPlusConstants.STATEMENT, sqlCommand.SQLOrig, OracleSQLPlusConstants.CLOB, dbCommand, oracleSQLPlusSession);
                        dbCommand.ExecuteNonQuery();
                    }
                }
                catch (Exception)
                {
                    // A logging failure turns logging off before rethrowing, so no further errors
                    // are logged until SET ERRORLOGGING ON runs again.
                    this.On = false;
                    throw;

                }
            }
        }
        /// <summary>
        /// This method adds a parameter to the DbCommand
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="command"></param>
        /// <param name="oracleSQLPlusSession"></param>
        private static void AddCommandParameter(string parameterName, object value, string type, DbCommand command, OracleSQLPlusSession oracleSQLPlusSession)
        {
            // The type name is upper-cased and mapped to a PLSQLType, then to the provider's own
            // type. That type's ToString is passed in to create an input parameter.
            PLSQLType datatype = UtilsBase.GetPLSQLType(type.ToUpperInvariant());
            object providerdbType = oracleSQLPlusSession.Provider.GetProviderDbType(datatype);
            DbParameter parameter = oracleSQLPlusSession.Provider.CreateDbProviderParameter(parameterName, providerdbType.ToString(), System.Data.ParameterDirection.Input);
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        internal override string StoreString
        {
            // Returns an empty string, unlike the other variables shown here, which format a set
            // line.
            get { return String.Empty; }
        }
    }

}
