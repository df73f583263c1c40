namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Stores the results of parsing of a given command option. 
    /// </summary>
    internal class OracleSQLPlusOptionParseResult
    {
        /// <summary>
        /// Option, Result and MatchedPossibility all start null; the parse result built from a
        /// description fills in Option.
        /// </summary>
        public OracleSQLPlusOptionParseResult()
        {
        }

        /// <summary>
        /// Gets or Sets the value of this option as found out by pasring. 
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// Gets or Sets the matched possibility for the possilble values defined for this option.
        /// </summary>
        public OracleSQLPlusCommandOptionPossibleValue MatchedPossibility { get; set; }

        public OracleSQLPlusCommandOption Option { get; set; }

        public override string ToString()
        {
            // Option must be set first. With Result ON this gives "SIZE:  ( ON  OFF   ) ON", and a
            // null Result leaves a trailing space.
            return this.Option.ToString() + " " + this.Result;
        }
    }
}
