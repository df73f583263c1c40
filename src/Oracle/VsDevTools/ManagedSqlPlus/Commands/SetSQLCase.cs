/*
 * Holds the SQLCASE setting and applies it to command text. Parse takes the first option text from
 * the SET command and records where the next command begins. SetValues maps that text to a case
 * value by prefix and registers this instance as the session's SET_SQLCASE. ChangeCase then
 * rewrites text using the stored value, which starts as MIXED.
 */
using System;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetSQLCaseCommand : OracleSQLPlusISystemVariable
	{
		private static string _KeywordRegex;

		internal static string Keyword => "SQLC[ASE]";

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

		private OracleSQLPlusSQLCase m_Value;

		internal OracleSQLPlusSQLCase Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		public OracleSQLPlusSetSQLCaseCommand()
		{
			Value = OracleSQLPlusSQLCase.MIXED;
		}

		
		protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
		{
			string strCASE = (string)result;
			this.Value = ToSQLCase(strCASE);
			sQLPLUSSession.SET_SQLCASE = this;
		}

		/// <summary>
		/// Matching is by case-insensitive prefix, so "MIX", "mixed" and "LOWER" all work. Null,
		/// empty or unmatched text gives NONE; for example, "TITLE" yields NONE.
		/// </summary>
		private OracleSQLPlusSQLCase ToSQLCase(string caseValue)
		{
			OracleSQLPlusSQLCase vALUE = OracleSQLPlusSQLCase.NONE;
			if (!string.IsNullOrEmpty(caseValue))
			{
				if (caseValue.StartsWith("MIX", StringComparison.OrdinalIgnoreCase))
				{
					vALUE = OracleSQLPlusSQLCase.MIXED;
				}
				else if (caseValue.StartsWith("LO", StringComparison.OrdinalIgnoreCase))
				{
					vALUE = OracleSQLPlusSQLCase.LOWER;
				}
				else if (caseValue.StartsWith("UP", StringComparison.OrdinalIgnoreCase))
				{
					vALUE = OracleSQLPlusSQLCase.UPPER;
				}
			}
			return vALUE;
		}

		protected override Object Parse(OracleSQLPlusISQLCommand iSQLCommand)
		{
			OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
			OracleSQLPlusCommandParseResult output = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
			string returnValue = output.OptionResults[0].Result;
			// Captures output so the caller can read the next command's start index after this
			// parse returns.
			GetNextCommandStartIndex = () => { return output.NextCommandIndex; };
			return returnValue;
		}

		public override string Name => "SQLCASE";

		/// <summary>
		/// Only LOWER and UPPER change the text, using invariant culture. MIXED and NONE return it
		/// unchanged, as do null and empty input.
		/// </summary>
		internal string ChangeCase(string commandText)
		{
			string returnString = commandText;
			if (!string.IsNullOrEmpty(commandText))
			{
				if (Value == OracleSQLPlusSQLCase.LOWER)
				{
					returnString = commandText.ToLowerInvariant();
				}
				if (Value == OracleSQLPlusSQLCase.UPPER)
				{
					returnString = commandText.ToUpperInvariant();
				}
			}
			return returnString;
		}

		public override string ToString()
		{
			return OracleSQLPlusHelper.GetSingleArgumentNotQuotedMessage(this.Name, this.Value.ToString());
		}
	}
}
