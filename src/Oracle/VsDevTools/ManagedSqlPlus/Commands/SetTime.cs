/*
 * Holds the TIME on/off setting. SetValues copies the parsed boolean into IsOn and registers this
 * instance as the session's SET_TIME, and GetTime supplies the clock text.
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetTimeCommand : OracleSystemVariableOnOff
	{
		private static string _KeywordRegex;
		public OracleSQLPlusSetTimeCommand()
		{
		}

		public override string Name => "TIME";

		internal static string Keyword => "TI[ME]";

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
			sQLPLUSSession.SET_TIME = this;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}

		/// <summary>
		/// Empty when off. When on, it gives the local time in 12-hour hh:mm:ss form without AM/PM,
		/// followed by the SPACE constant; for example, 14:05:09 becomes "02:05:09" plus SPACE.
		/// </summary>
		internal string GetTime()
		{
			string time = string.Empty;
			if (this.IsOn)
			{
				time = DateTime.Now.ToString("hh:mm:ss") + OracleSQLPlusConstants.SPACE;
			}
			return time;
		}
	}
}
