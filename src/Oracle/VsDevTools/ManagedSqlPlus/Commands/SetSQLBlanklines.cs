/*
 * Holds the SQLBLANKLINES on/off setting, which starts off. SetValues copies the parsed boolean
 * into IsOn and registers this instance as the session's SET_SQLBLANKLINES, and SetDefaultValue
 * restores the configured default.
 */
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetSQLBlanklinesCommand : OracleSystemVariableOnOff
	{
		/// <summary>
		/// Cache for the regex built from Keyword; it is static, so all instances share it.
		/// </summary>
		private static string _KeywordRegex;

		public override string Name => "SQLBLANKLINES";

		internal static string Keyword => "SQLBL[ANKLINES]";

		private static string KeywordRegex
		{
			get
			{
				// The regex is built on first read, and rebuilt whenever the cache is empty,
				// including after the setter stores null or an empty string.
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

		public OracleSQLPlusSetSQLBlanklinesCommand()
		{
			IsOn = false;
		}

		protected override void SetValues(OracleSQLPlusISQLCommand command, object parseResult, OracleSQLPlusSession sQLPLUSSession)
		{
			bool value = (bool)parseResult;
			IsOn = value;
			sQLPLUSSession.SET_SQLBLANKLINES = this;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}

		internal void SetDefaultValue()
		{
			IsOn = OracleSQLPlusConstants.SET_SQLBLANKLINES_DEFAULT;
		}
	}
}
