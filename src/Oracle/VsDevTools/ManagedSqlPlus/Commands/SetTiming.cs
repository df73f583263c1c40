/*
 * Holds the TIMING on/off setting. SetValues copies the parsed boolean into IsOn and registers
 * this instance as the session's SET_TIMING; the constructor leaves IsOn at the base class's
 * initial value.
 */
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetTimingCommand : OracleSystemVariableOnOff
	{
		private static string _KeywordRegex;
		public OracleSQLPlusSetTimingCommand()
		{
		}

		public override string Name => "TIMING";

		internal static string Keyword => "TIMI[NG]";

		/// <summary>
		/// Built lazily from Keyword and cached statically. The setter can replace the value, and
		/// an empty value causes a rebuild on the next read.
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
			bool timing = (bool)result;
			IsOn = timing;
			sQLPLUSSession.SET_TIMING = this;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}
	}
}
