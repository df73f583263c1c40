/*
 * Handles a system variable that takes ON, OFF or a special character. Parse turns the first
 * option into a tuple of an on-flag and a character. ON and OFF words set the flag, and any other
 * text becomes the character and implies ON. ToString formats the name, On and SpecialCharacter
 * through a helper.
 */
using System;



namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OracleSystemVariableOnOffSpecialCharacter : OracleSQLPlusISystemVariable
    {
        public bool On { get; set; }

        public string SpecialCharacter { get; set; }

        public string DefaultCharacter { get; set; }

        public OracleSystemVariableOnOffSpecialCharacter()
        {
            SET_COMMAND_TYPE = ManagedSqlPlus.SET_COMMAND_TYPE.ON_OFF_CHARACTER;
        }

        protected override Object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser commandParser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult parseResult = commandParser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);

            Nullable<bool> on = OracleSQLPlusHelper.ValidateOnOffCOMMAND(parseResult.OptionResults[0].Result);
            string character = string.Empty;
            this.GetNextCommandStartIndex = delegate() { return parseResult.NextCommandIndex; };
            // A null here means the option is not ON or OFF, so its trimmed text is taken as the
            // character. Example: option " # " yields (true, "#").
            if (on == null)
            {
                character = parseResult.OptionResults[0].Result.Trim();
                //Use default value. Valid data values are  null or on/off
                on = true;
            }
            else
            {
                // ON falls back to DefaultCharacter, while OFF leaves the character empty.
                if (on.Value == true)
                    character = this.DefaultCharacter;
            }

            return new Tuple<bool, string>(on.Value, character);
        }

        public override string ToString()
        {
            return OracleSQLPlusHelper.GetSetCharCommandShowMessage(Name.ToLowerInvariant().ToLowerInvariant(), On, SpecialCharacter);
        }
    }
}
