/*
 * Holds the SQLTERMINATOR setting, which starts as on with ";". SetValues accepts a parsed (on,
 * character) pair only when the character is a semicolon, then registers this instance as the
 * session's SET_SQLTERMINATOR. StoreString renders the setting back as a SET command.
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetSQLTerminatorCommand : OracleSystemVariableOnOffSpecialCharacter
	{
		private static string _KeywordRegex;

		public OracleSQLPlusSetSQLTerminatorCommand()
		{
			On = true;
			DefaultCharacter = ";";
			SpecialCharacter = ";";
		}

		public override string Name => "SQLTERMINATOR";

		internal static string Keyword => "SQLT[ERMINATOR]";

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
			// The check runs before any field changes, so a rejected command leaves this object
			// and the session setting as they were; for example, SET SQLTERMINATOR "!" throws.
			if (result.Item2 != ";")
			{
				//Not allowed to change the value to anything other than semicolon
				throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.NOT_ALLOWED_COMMAND_IGNORED, new object[] { command.DisplaySQL });
			}
			this.On = result.Item1;
			this.SpecialCharacter = result.Item2;
			sQLPLUSSession.SET_SQLTERMINATOR = this;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}

		internal override string StoreString
		{
			get
			{
				// The character is always quoted, even when the setting is off, e.g. set
				// sqlterminator ";".
				return
					string.Format("set {0} \"{1}\"", this.Name.ToLowerInvariant(), this.SpecialCharacter);
			}
		}
	}
}
