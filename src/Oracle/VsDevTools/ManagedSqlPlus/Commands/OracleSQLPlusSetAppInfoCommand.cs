/*
 * Holds the APPINFO system variable. Parse turns the SET text into a Boolean for ON or OFF, or
 * into a text of bounded length. SetValues applies the result: for ON or OFF it keeps the text of
 * the instance already registered on the session, it sends the text to the provider when on and
 * connected, and it then registers this instance as the session's APPINFO.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET APPI[NFO] {ON | OFF | text}: the application name the session registers with the database
    /// </summary>
    internal class OracleSQLPlusSetAppInfoCommand : OracleSQLPlusISystemVariable
    {
        /// <summary>
        /// Creates the variable with its default text
        /// </summary>
        public OracleSQLPlusSetAppInfoCommand()
        {
            Text = OracleSQLPlusConstants.APPINFO_DEFAULT_VALUE;
        }

        public override string Name => "APPINFO";

        internal static string Keyword => "APPI[NFO]";

        /// <summary>
        /// Whether the text is registered with the database
        /// </summary>
        public bool IsOn { get; set; }

        /// <summary>
        /// The application name the session registers
        /// </summary>
        public string Text { get; set; }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParseResult parseResult = new OracleSQLPlusCommandParser().Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
            // The closure keeps this parse's result, so GetNextCommandStartIndex reports where the
            // parser stopped for this command.
            GetNextCommandStartIndex = () => parseResult.NextCommandIndex;
            string value = parseResult.OptionResults[0].Result.Trim();
            // ON and OFF are checked before anything else, so the words on and off can never
            // become the application text.
            bool? onOff = OracleSQLPlusHelper.ValidateOnOffCOMMAND(value);
            if (onOff.HasValue)
            {
                return onOff.Value;
            }

            // Quotes are removed before the length check, so the limit counts only the text
            // itself.
            value = OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(value);
            if (value.Length > OracleSQLPlusConstants.APPINFO_MAX_SIZE)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_APPINFO_SIZE_ERROR,
                    OracleSQLPlusConstants.APPINFO_MAX_SIZE);
            }

            return value;
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            if (result is bool on)
            {
                IsOn = on;
                // ON or OFF alone keeps the text of the currently registered APPINFO. This
                // instance's own text is used when none is registered or the registered one is of
                // another type.
                Text = (sQLPLUSSession.SystemVariableManager.SET_APPINFO as OracleSQLPlusSetAppInfoCommand)?.Text ?? Text;
            }
            else
            {
                Text = (string)result;
                IsOn = true;
            }

            // The database is told only when the setting is on and a connection exists; OFF sends
            // nothing.
            if (IsOn && !OracleSQLPlusHelper.NotConnected(sQLPLUSSession))
            {
                sQLPLUSSession.Provider.SetAppInfo(Text, sQLPLUSSession.UilConn);
            }

            sQLPLUSSession.SystemVariableManager.SET_APPINFO = this;
        }

        public override string ToString()
        {
            return string.Format(ZalraNia.Localization.LocalizedResources.OracleSQLPlusAppinfoShowMessage, IsOn ? "ON" : "OFF", Text);
        }

        /// <summary>
        /// The text is written in double quotes so a value with spaces reads back as one argument.
        /// </summary>
        internal override string StoreString => IsOn ? string.Format("set appinfo \"{0}\"", Text) : "set appinfo OFF";

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
