/*
 * Holds the SHOWMODE setting, which starts as Off. Parse reads the first option text and converts
 * it to a ShowModeBehavior. SetValues stores the result and registers this instance as the
 * session's SET_SHOWMODE, and ToString prints the mode in upper case.
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetShowModeCommand : OracleSQLPlusISystemVariable
	{
		private static string _KeywordRegex;

		internal static string Keyword => "SHOW[MODE]";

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

		internal ShowModeBehavior ShowMode;

		public override string Name => "SHOWMODE";

		public OracleSQLPlusSetShowModeCommand()
		{
			ShowMode = ShowModeBehavior.Off;
		}

		protected override void SetValues(OracleSQLPlusISQLCommand command, Object result, OracleSQLPlusSession sQLPLUSSession)
		{
			this.ShowMode = (ShowModeBehavior)result;
			sQLPLUSSession.SET_SHOWMODE = this;
		}

		protected override Object Parse(OracleSQLPlusISQLCommand iSQLCommand)
		{
			OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
			OracleSQLPlusCommandParseResult output = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
			bool OnoffResult = OracleSQLPlusHelper.ValidateOnOffCOMMAND(output.OptionResults[0].Result) == true;
			// Text that ValidateOnOffCOMMAND reports as ON maps to Both. Any other text is trimmed
			// and parsed case-insensitively as an enum member name, and Enum.Parse throws for a
			// name that is not a member.
			ShowModeBehavior shwMode = OnoffResult == true ? ShowModeBehavior.Both : (ShowModeBehavior)Enum.Parse(typeof(ShowModeBehavior), output.OptionResults[0].Result.Trim(), true);
			GetNextCommandStartIndex = () => { return output.NextCommandIndex; };
			return shwMode;
		}

		public override string ToString()
		{
			return string.Format("{0} {1}", this.Name.ToLowerInvariant(), this.ShowMode.ToString().ToUpperInvariant());
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}
	}
}
