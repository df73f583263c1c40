/*
 * Holds the SQL*Plus XQUERY options (base URI, context, node mode and ordering mode) and turns
 * them into XQuery prolog text. Parse reads four option results from the SET command text into a
 * list of named (key, value) pairs. SetValues then applies each pair to the session's
 * XQUERY_SETTINGS object, not to the instance that did the parsing. GetXQuerySettings and
 * GetXQueryContextSettings build declarations and a passing clause from whichever instance they
 * are called on. ToString lists all four values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Class defines the SQLPLUS XQUERY setting
    /// </summary>
    internal class OracleSQLPlusSetXQueryCommand : OracleSQLPlusISystemVariable
    {
        /// <summary>
        /// Shared lazily built pattern generated from Keyword.
        /// </summary>
        private static string _KeywordRegex;

        #region Properties
        /// <summary>
        /// Empty strings and DEFAULT members mean "not set", so both builder methods emit nothing
        /// for an object in this initial state.
        /// </summary>
        public OracleSQLPlusSetXQueryCommand()
        {
            BaseURI = string.Empty;
            Context = string.Empty;
            Ordering = OrderingValue.DEFAULT;
            Node = NodeValue.DEFAULT;
        }
        public string BaseURI { get; set; }
        public string Context { get; set; }
        public override string Name
        {
            get
            {
                return "XQUERY";
            }
        }
        public NodeValue Node { get; set; }
        public OrderingValue Ordering { get; set; }

        internal static string Keyword
        {
            get
            {
                return "XQUERY";
            }
        }

        private static string KeywordRegex
        {
            get
            {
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

        #endregion

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            // Only keys present in the list are applied, so any setting without a pair keeps its
            // current session value. Keys that match no case are ignored.
            var list = (List<Tuple<string, string>>)result;
            foreach (Tuple<string, string> item in list)
            {
                switch (item.Item1)
                {
                    case "XquerybaseURI":
                        sQLPLUSSession.XQUERY_SETTINGS.BaseURI = item.Item2;
                        break;
                    case "XqueryOrderingMode":
                        // Enum.Parse ignores case here, so the value may be typed in any case;
                        // text that names no member makes it throw.
                        sQLPLUSSession.XQUERY_SETTINGS.Ordering = (OrderingValue)Enum.Parse(typeof(OrderingValue), item.Item2, true);
                        break;
                    case "XqueryNode":
                        sQLPLUSSession.XQUERY_SETTINGS.Node = (NodeValue)Enum.Parse(typeof(NodeValue), item.Item2, true);
                        break;
                    case "XqueryContext":
                        sQLPLUSSession.XQUERY_SETTINGS.Context = item.Item2;
                        break;
                }
            }
        }

        /// <summary>
        /// Return XQUERY context settings
        /// </summary>
        public string GetXQueryContextSettings()
        {
            string value = string.Empty;
            // With Context set to, say, /a, the result is passing xmlquery('/a' returning
            // content); an empty or null context yields an empty string.
            if (string.IsNullOrEmpty(Context) == false)
            {
                value = string.Format("passing xmlquery('{0}' returning content)", Context);
            }

            return value;
        }

        /// <summary>
        /// Returns XQUERY value(s) from settings
        /// </summary>
        public string GetXQuerySettings()
        {
            StringBuilder value = new StringBuilder();
            if (string.IsNullOrEmpty(BaseURI) == false)
            {
                // Every declaration ends with a semicolon and a space, so consecutive declarations
                // concatenate directly, e.g. declare base-uri "u"; declare node ...
                value.Append(string.Format("declare base-uri \"{0}\"; ", BaseURI));
            }

            // Ordering is declared only when it is neither DEFAULT nor UNORDERED; any other member
            // is written as its lowercased name.
            if (string.Equals(Ordering.ToString(), "DEFAULT", StringComparison.OrdinalIgnoreCase) == false )
            {
                if (string.Equals(Ordering.ToString(), "UNORDERED", StringComparison.OrdinalIgnoreCase) == false)
                {
                    value.Append(string.Format("declare ordering {0}; ", Ordering.ToString().ToLowerInvariant()));
                }
            }

            // Node follows the same rule, skipping DEFAULT and BYVALUE.
            if (string.Equals(Node.ToString(), "DEFAULT", StringComparison.OrdinalIgnoreCase) == false)
            {
                if (string.Equals(Node.ToString(), "BYVALUE", StringComparison.OrdinalIgnoreCase) == false)
                {
                    value.Append(string.Format("declare node {0}; ", Node.ToString().ToLowerInvariant()));
                }
            }

            // The result is an empty string when every option is at a skipped value.
            return value.ToString();
        }

        /// <summary>
        /// All four options always appear in a fixed order. Empty strings are shown as "", and the
        /// enums appear as their member names.
        /// </summary>
        public override string ToString()
        {
            StringBuilder value = new StringBuilder();
            value.Append("XQUERY".ToLowerInvariant());
            value.Append(OracleSQLPlusConstants.SPACE);

            value.Append("BASEURI");
            value.Append(OracleSQLPlusConstants.SPACE);
            value.Append('"');
            value.Append(this.BaseURI);
            value.Append('"');
            value.Append(OracleSQLPlusConstants.SPACE);

            value.Append("CONTEXT");
            value.Append(OracleSQLPlusConstants.SPACE);
            value.Append('"');
            value.Append(this.Context);
            value.Append('"');
            value.Append(OracleSQLPlusConstants.SPACE);

            value.Append("NODE");
            value.Append(OracleSQLPlusConstants.SPACE);
            value.Append(this.Node);
            value.Append(OracleSQLPlusConstants.SPACE);

            value.Append("ORDERING");
            value.Append(OracleSQLPlusConstants.SPACE);
            value.Append(this.Ordering);

            return value.ToString();
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {

            List<Tuple<string, string>> list = new List<Tuple<string, string>>();

            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            // ModifiedSQL is parsed against the SET command name for XQUERY. The option results
            // are read by position, so indexes 0 to 3 must match context, node, ordering and base
            // URI in that order.
            OracleSQLPlusCommandParseResult parseResult = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);

            OracleSQLPlusHelper.AddOption(list, "XqueryContext", parseResult.OptionResults[0]);
            OracleSQLPlusHelper.AddOption(list, "XqueryNode", parseResult.OptionResults[1]);
            OracleSQLPlusHelper.AddOption(list, "XqueryOrderingMode", parseResult.OptionResults[2]);
            OracleSQLPlusHelper.AddOption(list, "XquerybaseURI", parseResult.OptionResults[3]);

            // The lambda captures parseResult, so the next-command index from this parse is
            // returned whenever the delegate is called later.
            GetNextCommandStartIndex = () => parseResult.NextCommandIndex;

            return list;
        }

        internal override string StoreString
        {
            get
            {
                // Unlike the other settings here, XQUERY produces an empty store string instead of
                // a set command.
                return string.Empty;
            }
        }
    }
}
