using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Stores the results of the parse of a given command line.
    /// </summary>
    internal class OracleSQLPlusCommandParseResult
    {
        /// <summary>
        /// Leaves OptionResults empty, with no link to any option.
        /// </summary>
        public OracleSQLPlusCommandParseResult()
        {
            OptionResults = new List<OracleSQLPlusOptionParseResult>();
        }

        /// <summary>
        /// Adds one entry per option in the same order, so OptionResults[i] belongs to
        /// description.Options[i]; Result and MatchedPossibility start null.
        /// </summary>
        public OracleSQLPlusCommandParseResult(OracleSQLPlusCommandDescription description)
        {
            OptionResults = new List<OracleSQLPlusOptionParseResult>();

            for (int i = 0; i < description.Options.Count; i++)
            {
                OptionResults.Add(new OracleSQLPlusOptionParseResult()
                {
                    Option = description.Options[i],
                });
            }
        }

        internal int NextCommandIndex { get; set; }

        /// <summary>
        /// Gets or Sets a list of parsed command option results.
        /// </summary>
        public List<OracleSQLPlusOptionParseResult> OptionResults { get; set; }
    }
}
