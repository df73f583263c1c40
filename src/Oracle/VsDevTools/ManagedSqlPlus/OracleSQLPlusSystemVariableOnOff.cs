/*
 * Handles a system variable that is set ON or OFF. Parse runs the shared command parser on the SET
 * text under this variable's name and turns the first option result into a boolean. It also
 * records where the next command starts in the text. The base Execute then hands that boolean to
 * SetValues. ToString gives the lower-case name followed by ON or OFF, and the base class uses it
 * for SHOW output and StoreString.
 */
using System;
using System.Collections.Generic;
using ZalraNia.Localization;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OracleSystemVariableOnOff : OracleSQLPlusISystemVariable
    {
        public OracleSystemVariableOnOff()
        {
            SET_COMMAND_TYPE = ManagedSqlPlus.SET_COMMAND_TYPE.ON_OFF;
        }

        /// <summary>
        /// Parse raw text string for given command.Handles exception.
        /// </summary>
        /// <param name="iSQLCommand"></param>
        /// <returns></returns>
        protected override Object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            object result;

            OracleSQLPlusCommandParser commandParser = new OracleSQLPlusCommandParser();

            OracleSQLPlusCommandParseResult parseResult = commandParser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);

            // Only the first option result is read. A null from ValidateOnOffCOMMAND becomes false
            // through GetValueOrDefault.
            result = OracleSQLPlusHelper.ValidateOnOffCOMMAND(parseResult.OptionResults[0].Result).GetValueOrDefault();
            // The delegate captures this parseResult, so callers get the index from the most
            // recent parse.
            this.GetNextCommandStartIndex = delegate() { return parseResult.NextCommandIndex; };

            //  after parsing all the options are valid. Error are thrown by parser
            return result;
        }

        /// <summary>
        /// Always throws. If the text has fewer than noOfOptionssupported space-separated words, it
        /// reports a missing option; otherwise it names the word at index noOfOptionssupported−1 as
        /// unknown. Example with 2: "set" gives 1 word and a missing-option error, while "set foo"
        /// gives an unknown-option error for "foo".
        /// </summary>
        internal static void VerifyCommandAndThrowException(string commandText, int noOfOptionssupported, string commandName)
        {

            string[] temp = commandText.Split(OracleSQLPlusConstants.SPACE);
            if (temp.Length <= (noOfOptionssupported - 1))

                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_GENERIC_MISSING_SET_OPTION, commandName);

            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_UNKNOWN_SET_COMMAND_OPTION, commandName, temp[noOfOptionssupported - 1]);

        }

        /// <summary>
        /// Return value as string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("{0} {1}", Name.ToLowerInvariant(), (IsOn ? "ON" : "OFF"));
        }

        public bool IsOn { get; set; }
    }
}
