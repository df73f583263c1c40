/*
 * Holds the AUTOTRACE setting of a SQL*Plus session and produces the trace text shown after a
 * statement runs. Parse reads SET AUTOTRACE text into a mode and two flags. SetValues applies them
 * and installs this object as the session's SET_AUTOTRACE. Trace later queries the execution plan
 * and session statistics through the session's connection. Setting Mode to ON or TRACEONLY turns
 * both ExplainPlan and Statistics on, so SetValues assigns Mode first and then narrows the flags
 * when an explicit EXPLAIN or STATISTICS option was given. Parse also stores a delegate that tells
 * the caller where the next command in the same text begins.
 */
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.ManagedSqlPlus.Support;
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Describes AUTOTRACE system variable
    /// </summary>
    internal class OracleSQLPlusSetAutotraceCommand
        : OracleSQLPlusISystemVariable, IOracleSQLPlusAutoTrace
    {
        #region Fields

        /// <summary>
        /// Static cache for the keyword regex, shared by every instance and filled on first read of
        /// KeywordRegex.
        /// </summary>
        private static string _KeywordRegex = null;
        /// <summary>
        /// Backing field for Mode. Writes go through the Mode setter, which can also change the
        /// ExplainPlan and Statistics flags.
        /// </summary>
        private OracleSQLPlusSetAutotraceMode m_Mode;

        #endregion Fields

        #region Constructors

        public OracleSQLPlusSetAutotraceCommand()
        {
            // Assigned through the property, but OFF is not one of the cases the setter acts on,
            // so ExplainPlan and Statistics keep their default false.
            this.Mode = OracleSQLPlusSetAutotraceMode.OFF;
        }

        public OracleSQLPlusSetAutotraceCommand(OracleSQLPlusSession session)
            : this()
        {
            // Kept so that Trace can later reach the connection and provider without being passed
            // the session.
            Session = session;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Whether show explain plan 
        /// </summary>
        public bool ExplainPlan { get; set; }

        /// <summary>
        /// Mode of Autotrace system variable 
        /// </summary>
        public OracleSQLPlusSetAutotraceMode Mode
        {
            get
            {
                return this.m_Mode;
            }
            set
            {
                // Only ON and TRACEONLY touch the flags. OFF and NONE leave ExplainPlan and
                // Statistics as they were, and a later switch back to ON or TRACEONLY sets both
                // true again.
                switch (value)
                {
                    case OracleSQLPlusSetAutotraceMode.ON:
                        this.ExplainPlan = true;
                        this.Statistics = true;
                        break;
                    case OracleSQLPlusSetAutotraceMode.TRACEONLY:
                        this.ExplainPlan = true;
                        this.Statistics = true;
                        break;
                }

                // The mode is stored after the flags are adjusted. NONE, which ToMode returns for
                // unrecognised text, is stored as well.
                this.m_Mode = value;
            }
        }

        /// <summary>
        /// Name of the Autotrace variable
        /// </summary>
        public override string Name
        {
            get
            {
                return "AUTOTRACE";
            }
        }

        /// <summary>
        /// Whether show statistics
        /// </summary>
        public bool Statistics { get; set; }

        /// <summary>
        /// Shortcut of autotrace variable.
        /// </summary>
        internal static string Keyword
        {
            get
            {
                // The bracketed tail marks the part of the name that may be left out.
                // OracleSQLPlusHelper.GenerateShortCutRegex turns this notation into the regex
                // returned by KeywordRegex.
                return "AUTOT[RACE]";
            }
        }

        /// <summary>
        /// Regex of shortcut of autotrace variable
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                // The regex is rebuilt whenever the cache is null or empty. Assigning an empty
                // string through the setter therefore forces it to be regenerated on the next
                // read.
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

        #endregion Properties

        #region Methods

        protected override void SetValues(
            OracleSQLPlusISQLCommand command, object parseResult,
            OracleSQLPlusSession sQLPLUSSession)
        {
            Tuple<OracleSQLPlusSetAutotraceMode, bool?, bool?> results =
                (Tuple<OracleSQLPlusSetAutotraceMode, bool?, bool?>)parseResult;

            // Mode is set first because, for ON or TRACEONLY, it forces both flags true, and the
            // block below must override that. Example: SET AUTOTRACE ON EXPLAIN parses to (ON,
            // true, false). The setter turns both flags on, then Statistics is set back to false,
            // so only the plan is shown. With neither option given, both flags stay true.
            this.Mode = results.Item1;
            if (results.Item2 == true || results.Item3 == true)
            {
                this.ExplainPlan = results.Item2.GetValueOrDefault();
                this.Statistics = results.Item3.GetValueOrDefault();
            }

            // Installing this instance in the session is what makes the new setting apply to later
            // statements. Session is refreshed too, so Trace uses the session that issued the SET.
            sQLPLUSSession.SET_AUTOTRACE = this;
            Session = sQLPLUSSession;
        }

        public override string ToString()
        {
            // Each flag becomes its keyword or an empty string. The lower-cased name is passed as
            // the last format argument.
            return string.Format(
                OracleSQLPlusConstants.AUTOTRACE_SHOW_MESSAGE,
                this.Mode,
                this.ExplainPlan ? "EXPLAIN" : string.Empty,
                this.Statistics ? "STATISTICS" : string.Empty, this.Name.ToLowerInvariant());
        }

        /// <summary>
        /// Returns an empty string when the statement cannot be explained, when it is a SQL*Plus
        /// command (G_C_SQLPLUS), or when the mode is neither ON nor TRACEONLY. Otherwise it
        /// returns the plan section followed by the statistics section, with each section produced
        /// only when its flag is set.
        /// </summary>
        public string Trace(OracleSQLPlusISQLCommand command)
        {
            string result = string.Empty;

            if (OracleUILQueryCommand.IsExplainPlanSupported(command.ModifiedSQL)
                && command.StmtType != OracleSQLPlusStmtType.G_C_SQLPLUS)
            {
                if (this.Mode == OracleSQLPlusSetAutotraceMode.ON || this.Mode == OracleSQLPlusSetAutotraceMode.TRACEONLY)
                {
                    // The connection is validated once, before either the plan query or the
                    // statistics query runs.
                    OracleSQLPlusHelper.ValidateConnection(Session);

                    // generate Autotrace output
                    try
                    {
                        if (ExplainPlan)
                        {
                            // Show Execution Plan
                            DbCommand planCommand = Session.UilConn.CreateCommand(Session);
                            // The plan is requested for the statement's ModifiedSQL text, using
                            // the connection's database version, the session provider and a fresh
                            // command from the session connection.
                            DataSet set = OracleUILQueryCommand.GetExecutionPlan(
                                                       command.ModifiedSQL,
                                                       Session.UilConn.DBVersion(),
                                                       Session.Provider,
                                                       planCommand,
                                                       1,
                                                       true);

                            OracleSQLPlusAutoTraceFormatter formatter =
                                new OracleSQLPlusAutoTraceFormatter();
                            result = formatter.Format(
                                Session, command, new OracleSQLPlusResultContainer(command) { Payload = set });
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while fetching or formatting the plan is rethrown as a plain
                        // Exception with the original as InnerException. The statistics section is
                        // then not attempted.
                        throw new Exception("Error fetching EXECUTION PLAN, check you have correct permissions.", ex);
                    }

                    // generate STATISTICS output
                    try
                    {
                        if (Statistics)
                        {
                            // The separator is added only when plan text comes before it, so
                            // statistics-only output starts directly with the header.
                            if (!string.IsNullOrEmpty(result))
                            {
                                result += OracleSQLPlusConstants.NEW_LINE;
                            }

                            result += OracleSQLPlusConstants.SET_AUTOTRACE_STATISTICS_HEADER;
                            DbCommand cmd = Session.UilConn.CreateCommand(Session);

                            // Reads the current session's values for eleven named statistics by
                            // joining v$MYSTAT to V$STATNAME on statistic#. The query needs read
                            // access to both views, which is why the error below mentions
                            // permissions.
                            cmd.CommandText = @"SELECT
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

                            // The adapter comes from the session provider, so the fill goes
                            // through the same database access layer as the command.
                            DbDataAdapter dr = Session.Provider.CreateDbProviderDataAdapter(cmd);
                            var ds = new DataSet();
                            // The source schema is loaded before the rows. The rows go into a
                            // table named TableData, and the whole DataSet is handed to
                            // FormatStatistics.
                            dr.FillSchema(ds, SchemaType.Source);
                            dr.Fill(ds, "TableData");
                            result += OracleSQLPlusAutoTraceFormatter.FormatStatistics(
                                            Session,
                                            new OracleSQLPlusResultContainer(command) { Payload = ds });
                            // The DataSet is disposed only after formatting has finished. Only the
                            // formatted string is kept in the result.
                            ds.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error fetching STATISTICS report, check you have correct permissions.", ex);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the shortcut of the autotrace variable
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult parseResult = parser .Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // Option results are positional: slot 0 is the mode, slot 1 is EXPLAIN and slot 2 is
            // STATISTICS.
            OracleSQLPlusSetAutotraceMode mode = ToMode(parseResult.OptionResults[0].Result);
            // A flag is true only when its option matched. Both flags are always non-null here,
            // even though the tuple declares them bool?.
            bool explainplan = parseResult.OptionResults[1].MatchedPossibility != null;
            bool stat = parseResult.OptionResults[2].MatchedPossibility != null;
            // The lambda captures parseResult, so a caller that walks several assignments in one
            // SET text can continue at NextCommandIndex.
            GetNextCommandStartIndex = () =>
            {
                return parseResult.NextCommandIndex;
            };
            return new Tuple<OracleSQLPlusSetAutotraceMode, bool?, bool?>(mode, explainplan, stat);
        }

        /// <summary>
        /// ON must match the whole text, ignoring case. Any text starting with TRACE, such as TRACE
        /// or TRACEONLY, maps to TRACEONLY, and text starting with OFF maps to OFF. Null, empty or
        /// anything else, for example "ONX", maps to NONE.
        /// </summary>
        private static OracleSQLPlusSetAutotraceMode ToMode(string mode)
        {
            OracleSQLPlusSetAutotraceMode result = OracleSQLPlusSetAutotraceMode.NONE;
            if (!string.IsNullOrEmpty(mode))
            {
                if (OracleSQLPlusSetAutotraceMode.ON.ToString().Equals(mode, StringComparison.OrdinalIgnoreCase))
                {
                    result = OracleSQLPlusSetAutotraceMode.ON;
                }
                else if (mode.StartsWith("TRACE", StringComparison.OrdinalIgnoreCase))
                {
                    result = OracleSQLPlusSetAutotraceMode.TRACEONLY;
                }
                else if (mode.StartsWith("OFF", StringComparison.OrdinalIgnoreCase))
                {
                    result = OracleSQLPlusSetAutotraceMode.OFF;
                }
            }

            return result;
        }

        #endregion Methods

    }
}
