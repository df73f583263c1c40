/*
 * Holds the TRIMSPOOL on/off setting, which is off by default. SetValues copies the parsed boolean
 * into IsOn and registers this instance in the session's SET_TRIMS slot. ToString renders the
 * setting as the lowercase name plus ON or OFF, e.g. "trimspool OFF".
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetTrimSpoolCommand : OracleSystemVariableOnOff
	{
		private static string _KeywordRegex;

		public override string Name => "TRIMSPOOL";

		internal static string Keyword => "TRIMS[POOL]";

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

		public OracleSQLPlusSetTrimSpoolCommand()
		{
			IsOn = false;
		}

		protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
		{
			IsOn = (bool)result;
			sQLPLUSSession.SET_TRIMS = this;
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
