/*
 * Holds the SUFFIX text, which starts as "sql". Parse takes the first option text of the SET
 * command unchanged and records where the next command begins. SetValues stores that text and
 * registers this instance as the session's SET_SUFFIX, and ToString renders it quoted.
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetSuffixCommand : OracleSQLPlusISystemVariable
	{
		private static string _KeywordRegex;

		internal static string Keyword => "SUF[FIX]";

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

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}

		public OracleSQLPlusSetSuffixCommand()
		{
			Value = "SQL".ToLowerInvariant();
		}

		protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
		{
			// The parsed text is stored as given, with no change of case and no validation.
			string strSQLPrefix = (string)result;
			this.Value = strSQLPrefix;
			sQLPLUSSession.SET_SUFFIX = this;
		}

		protected override Object Parse(OracleSQLPlusISQLCommand iSQLCommand)
		{
			OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
			OracleSQLPlusCommandParseResult output = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
			string returnValue = output.OptionResults[0].Result;
			GetNextCommandStartIndex = () => { return output.NextCommandIndex; };
			return returnValue;
		}

		public override string Name => "SUFFIX";

		public string Value { get; set; }

		public override string ToString()
		{
			return OracleSQLPlusHelper.GetSingleArgumentQuotedMessage(this.Name, this.Value);
		}
	}
}
