/*
 * Holds the SQLNUMBER on/off setting, which is on by default. SetValues copies the parsed boolean
 * into IsOn and registers this instance as the session's SET_SQLNUMBER.
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetSQLNumberCommand : OracleSystemVariableOnOff
	{
		private static string _KeywordRegex;

		public override string Name => "SQLNUMBER";

		internal static string Keyword => "SQLN[UMBER]";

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

		public OracleSQLPlusSetSQLNumberCommand()
		{
			IsOn = true;
		}

		protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
		{
			this.IsOn = (bool)result;
			sQLPLUSSession.SET_SQLNUMBER = this;
		}

		/// <summary>
		/// Compares against the full name only, ignoring case, so "sqlnumber" matches but the
		/// abbreviation "SQLN" does not.
		/// </summary>
		public bool IsMatch(string token)
		{
			bool retVal = false;

			if (this.Name.Equals(token, StringComparison.OrdinalIgnoreCase))
			{
				retVal = true;
			}
			return retVal;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}
	}
}
