/*
 * Holds the TRIMOUT on/off setting, which is on by default. SetValues copies the parsed boolean
 * into IsOn and registers this instance in the session's SET_TRIM slot. ToString renders the
 * setting as the lowercase name plus ON or OFF, e.g. "trimout ON".
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetTrimOutCommand : OracleSystemVariableOnOff
	{
		private static string _KeywordRegex;

		public override string Name => "TRIMOUT";

		internal static string Keyword => "TRIM[OUT]";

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

		public OracleSQLPlusSetTrimOutCommand()
		{
			IsOn = true;
		}

		protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
		{
			IsOn = (bool)result;
			sQLPLUSSession.SET_TRIM = this;
		}

		public override string ToString()
		{
			return string.Format("{0} {1}", Name.ToLowerInvariant(), IsOn ? "ON" : "OFF");
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}
	}
}
