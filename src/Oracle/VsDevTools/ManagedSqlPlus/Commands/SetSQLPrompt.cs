/*
 * Holds the SQLPROMPT format text, which starts as "SQL>". Parse reads the first option text of
 * the SET command and records where the next command begins. SetValues stores that text and
 * registers this instance as the session's SET_SQLPROMPT. Only then does it ask the session to
 * refresh its predefined substitution variables, so the refresh sees the new prompt object.
 * StoreString and ToString both render the format quoted.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	class OracleSQLPlusSetSQLPromptCommand : OracleSQLPlusISystemVariable
	{
		private static string _KeywordRegex;

		public OracleSQLPlusSetSQLPromptCommand()
		{
			this.IgnoreCommand = true;
			this.SQLPromptFormat = "SQL>";
			// Starts as an empty list, so readers never see null before anything is added.
			SubstitutionVariableList = new List<string>();
		}

		public override string Name => "SQLPROMPT";

		public string SQLPromptFormat { get; set; }

		public List<string> SubstitutionVariableList { get; set; }

		internal static string Keyword => "SQLP[ROMPT]";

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
			string avalue = (string)parseResult;
			this.SQLPromptFormat = avalue;
			sQLPLUSSession.SET_SQLPROMPT = this;
			sQLPLUSSession.SetPredefinedSubstitutionVariables();
			// Keeps a reference to the session that last applied this setting.
			this.Session = sQLPLUSSession;
		}

		public override string ToString()
		{
			return OracleSQLPlusHelper.GetSingleArgumentQuotedMessage(this.Name, this.SQLPromptFormat);
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}

		/// <summary>
		/// Returns a fixed text with a trailing space; SQLPromptFormat does not take part.
		/// </summary>
		internal string GetPromptValue()
		{
			return "SQL> ";
		}

		/// <summary>
		/// Letters, digits and underscore continue an identifier; any other character, including a
		/// space, ends it.
		/// </summary>
		private static bool IsIdentifierTerminator(char character)
		{
			if (char.IsLetterOrDigit(character) || character == '_')
			{
				return false;
			}
			return true;
		}

		protected override Object Parse(OracleSQLPlusISQLCommand iSQLCommand)
		{
			OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
			OracleSQLPlusCommandParseResult output = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
			string returnValue = output.OptionResults[0].Result;
			GetNextCommandStartIndex = () => { return output.NextCommandIndex; };
			return returnValue;
		}

		internal override string StoreString
		{
			get
			{
				return string.Format("set {0} \"{1}\"", this.Name.ToLowerInvariant(), this.SQLPromptFormat);
			}
		}
	}
}
