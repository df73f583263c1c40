/*
 * Holds the SQLPREFIX setting as an on/off flag plus a character, which start as on and "#".
 * SetValues unpacks the parsed (on, character) pair and registers this instance as the session's
 * SET_SQLPREFIX. StoreString renders the setting back as a SET command.
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetSQLPrefixCommand : OracleSystemVariableOnOffSpecialCharacter
	{
		private static string _KeywordRegex;

		public OracleSQLPlusSetSQLPrefixCommand()
		{
			On = true;
			SpecialCharacter = "#";
			DefaultCharacter = "#";
		}

		public override string Name => "SQLPREFIX";

		internal static string Keyword => "SQLPRE[FIX]";
		 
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

		protected override void SetValues(OracleSQLPlusISQLCommand command, object parseResult, OracleSQLPlusSession sQLPLUSSession)
		{
			Tuple<bool, string> result = (Tuple<bool, string>)parseResult;
			this.On = result.Item1;
			this.SpecialCharacter = result.Item2;
			sQLPLUSSession.SET_SQLPREFIX = this;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}

		internal override string StoreString
		{
			get
			{
				// When on, the character is quoted, e.g. set sqlprefix "#"; when off, the result
				// is set sqlprefix OFF with no quotes.
				return string.Format(this.On ? "set {0} \"{1}\"" : "set {0} {1}", this.Name.ToLowerInvariant(), this.On ? this.SpecialCharacter : "OFF");
			}
		}
	}
}
