/*
 * Holds the ARRAYSIZE system variable. Parse accepts only an integer within the configured
 * inclusive bounds and raises a syntax error otherwise. SetValues stores the value and makes this
 * instance the session's ARRAYSIZE, and ToString and StoreString report it from there.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET ARRAY[SIZE] {15 | n}: the number of rows fetched from the database at a time (1 through 5000)
    /// </summary>
    internal class OracleSQLPlusSetArraySizeCommand : OracleSQLPlusISystemVariable
    {
        /// <summary>
        /// Creates the variable with its default size
        /// </summary>
        public OracleSQLPlusSetArraySizeCommand()
        {
            ArraySize = OracleSQLPlusConstants.ARRAY_SIZE_DEFAULT;
        }

        public override string Name => "ARRAYSIZE";

        internal static string Keyword => "ARRAY[SIZE]";

        /// <summary>
        /// Rows fetched at a time
        /// </summary>
        public int ArraySize { get; set; }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParseResult parseResult = new OracleSQLPlusCommandParser().Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
            GetNextCommandStartIndex = () => parseResult.NextCommandIndex;
            // Non-numeric text, a value below the minimum and a value above the maximum all raise
            // the same syntax error. Both bounds are themselves accepted.
            if (!int.TryParse(parseResult.OptionResults[0].Result.Trim(), out int size)
                || size < OracleSQLPlusConstants.ARRAY_SIZE_MIN
                || size > OracleSQLPlusConstants.ARRAY_SIZE_MAXIMUM)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_ARRAYSIZE_COMMAND_SYNTAX_ERROR);
            }

            return size;
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            ArraySize = (int)result;
            // After this assignment the session's ARRAYSIZE refers to this instance, which carries
            // the new size.
            sQLPLUSSession.SET_ARRAYSIZE = this;
        }

        public override string ToString()
        {
            return OracleSQLPlusHelper.GetSingleArgumentNotQuotedMessage(Name, ArraySize);
        }

        internal override string StoreString => string.Format("set arraysize {0}", ArraySize);

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
