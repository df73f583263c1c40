/*
 * Holds the TERMOUT on/off setting, which is on by default. SetValues copies the parsed boolean
 * into IsOn and registers this instance as the session's SET_TERMOUT.
 */
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetTermoutCommand : OracleSystemVariableOnOff
	{
		private static string _KeywordRegex;

		public OracleSQLPlusSetTermoutCommand()
		{
			IsOn = true;
		}

		public override string Name => "TERMOUT";

		internal static string Keyword => "TERM[OUT]";

		/// <summary>
		/// Built from Keyword on first read and cached in a static field that all instances share.
		/// </summary>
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

		protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
		{
			IsOn = (bool)result;
			sQLPLUSSession.SET_TERMOUT = this;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}
	}
}
