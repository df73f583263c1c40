/*
 * Manages the SERVEROUTPUT setting and formats DBMS_OUTPUT text for display. Parse turns SET
 * SERVEROUTPUT text into an (on, size, format text) tuple and records whether the size was given
 * as a non-number. SetValues merges that tuple with the session's current SERVEROUTPUT state,
 * enables or disables DBMS_OUTPUT on the session connection, and registers this instance in the
 * session. Fetch_DBMS_Output later reads the buffered lines through the session provider and fits
 * each one to the session line size using Format. Parse must run before SetValues, because the two
 * share the _sizeUnlimited flag.
 */
using Newtonsoft.Json;
using Oracle.Tools.Shared.DataModel;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.ManagedSqlPlus;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
	internal class OracleSQLPlusSetServerOutputCommand : OracleSQLPlusISystemVariable, OracleSQLPlusISetServerOutputCommand
	{
		private static string _KeywordRegex;

		/// <summary>
		/// Set by Parse when a SIZE value was present but was not an integer, such as UNLIMITED. It
		/// stops SetValueInternal from carrying the previous size forward.
		/// </summary>
		private bool _sizeUnlimited;

		internal static string Keyword => "SERVEROUT[PUT]";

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

		public OracleSQLPlusServerOutputFormatType Format { get; set; }

		public bool IsOn { get; set; }

		public override string Name => "SERVEROUTPUT";

		/// <summary>
		/// Null means unlimited, and ToString shows it as UNLIMITED.
		/// </summary>
		public int? Size { get; set; }

		public OracleSQLPlusSetServerOutputCommand()
		{
			IsOn = false;
			Format = OracleSQLPlusServerOutputFormatType.WORD_WRAPPED;
		}

		/// <summary>
		/// Lets SetValue, Reset and Fetch_DBMS_Output work before any SetValues call, since all
		/// three read Session.
		/// </summary>
		public OracleSQLPlusSetServerOutputCommand(OracleSQLPlusSession oracleSQLPlusSession) : this()
		{
			Session = oracleSQLPlusSession;
		}

		protected override void SetValues(OracleSQLPlusISQLCommand command, object parseResult, OracleSQLPlusSession sQLPLUSSession)
		{
			Session = sQLPLUSSession;
			SetValueInternal((parseResult as Tuple<bool, int?, string>), sQLPLUSSession);
		}

		/// <summary>
		/// Reads the previous size and format from the session's SystemVariableManager before
		/// overwriting anything, so omitted options keep their old values. Size is taken from an
		/// explicit number if given; otherwise from the previous size, unless UNLIMITED was given;
		/// otherwise it is null. For example, after SIZE 20000, a plain SET SERVEROUTPUT ON keeps
		/// 20000, while SIZE UNLIMITED sets null.
		/// </summary>
		private void SetValueInternal(Tuple<bool, int?, string> parseResult, OracleSQLPlusSession sQLPLUSSession)
		{
			//preserve current set SERVEROUT setting
			int? size = ((OracleSQLPlusISetServerOutputCommand)sQLPLUSSession.SystemVariableManager.SET_SERVEROUTPUT).Size;
			OracleSQLPlusServerOutputFormatType format = ((OracleSQLPlusISetServerOutputCommand)sQLPLUSSession.SystemVariableManager.SET_SERVEROUTPUT).Format;

			IsOn = parseResult.Item1;
			Size = parseResult.Item2;
			if (!string.IsNullOrEmpty(parseResult.Item3))
			{
				Format = ToFormat(parseResult.Item3);
			}
			else
			{
				Format = format; //preserve previous format
			}
			if (parseResult.Item2.HasValue)
			{
				Size = parseResult.Item2;
			}
			else if (size.HasValue && !_sizeUnlimited)
			{
				Size = size;
			}
			// The connection is validated before any database call. The on/off change is then
			// applied on the server, and only after that is this instance stored as the session's
			// SET_SERVEROUTPUT.
			OracleSQLPlusHelper.ValidateConnection(sQLPLUSSession);
			if (IsOn)
			{
				CodeObjectUtilities.EnableDBMSOuts(sQLPLUSSession.UilConn, sQLPLUSSession.Provider, Size);
			}
			else
			{
				DisableDBMSOuts(sQLPLUSSession.UilConn, sQLPLUSSession);
			}
			sQLPLUSSession.SET_SERVEROUTPUT = this;
		}

		/// <summary>
		/// Needs Session to be set. The provider fills the list, FormatOutput fits each line, and
		/// the pieces are joined with Environment.NewLine.
		/// </summary>
		public string Fetch_DBMS_Output()
		{
			ArrayList outputContainer = new ArrayList();
			Session.Provider.GetDBMSOutPut(outputContainer, Session.UilConn);
			string[] array = FormatOutput(outputContainer);
			return string.Join(Environment.NewLine, array);
		}

		public override string ToString()
		{
			string str = string.Empty;
			if (IsOn)
			{
				string str1 = string.Empty;
				if (!Size.HasValue)
				{
					str1 = "UNLIMITED";//UNLIMITED
				}
				else
				{
					str1 = Size.ToString();
				}
				str = string.Format(OracleSQLPlusConstants.SET_SERVEROUTPUT_ON, str1, Format, Name.ToLowerInvariant());
			}
			else
			{
				str = string.Format("{0} {1}", Name.ToLowerInvariant(), "OFF");
			}
			return str;
		}

		internal override string GetKeywordRegex()
		{
			return KeywordRegex;
		}

		private static void DisableDBMSOuts(DbConnection connTouse, OracleSQLPlusSession sQLPLUSSession)
		{
			DbCommand command = connTouse.CreateCommand(sQLPLUSSession);
			command.CommandText = "BEGIN DBMS_OUTPUT.DISABLE; DBMS_OUTPUT.PUT(''); END;";
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Keeps the first chunkSize characters; it is only called when the line is longer than
		/// chunkSize.
		/// </summary>
		private static string GetTruncatedOutPut(string outputLine, int chunkSize)
		{
			return outputLine.Substring(0, chunkSize);
		}

		/// <summary>
		/// Splits a line into pieces, breaking after a space where one exists within the window;
		/// when there is none, it cuts at chunkSize - 1. Each piece is trimmed of spaces, and a
		/// line no longer than chunkSize comes back whole. For example, "hello world foo" with
		/// chunkSize 8: index 7 is no boundary and the last space at or before it is 5, giving
		/// "hello". The next window ends at 13 and its last space is 11, giving "world". Then 12 +
		/// 8 reaches the end, so "foo" is added.
		/// </summary>
		internal static IEnumerable<string> GetWordWrappedOutput(string outputLine, int chunkSize)
		{
			List<string> wordWrappedOutput = new List<string>();

			if (outputLine.Length > chunkSize)
			{
				int next = 0;
				if (IsWordBoundary(outputLine, chunkSize - 1))
				{
					next = chunkSize;
				}
				else
				{
					next = outputLine.LastIndexOf(" ", chunkSize - 1, chunkSize);
					if (next == -1)
					{
						next = chunkSize - 1;
					}
				}

				int current = 0;
				while (next != -1 && next <= outputLine.Length)
				{
					string output = outputLine.Substring(current, next - current + 1).Trim(' ');
					if (!string.IsNullOrEmpty(output))
					{
						wordWrappedOutput.Add(output);
					}
					current = next + 1;
					// When the rest fits in one more window, it is added untrimmed as the last
					// piece and the loop ends.
					if (current + chunkSize >= outputLine.Length)
					{
						output = outputLine.Substring(current);
						if (string.IsNullOrEmpty(output))
						{
							break;
						}
						wordWrappedOutput.Add(output);
						break;
					}
					else
					{
						if (IsWordBoundary(outputLine, current + chunkSize - 1))
						{
							next = current + chunkSize;
						}
						else
						{
							next = outputLine.LastIndexOf(" ", current + chunkSize - 1, chunkSize);
							if (next == -1)
							{
								if (current + chunkSize >= outputLine.Length)
								{
									next = current + outputLine.Length;
								}
								else
								{
									next = current + chunkSize - 1;
								}
							}
						}
					}
				}
			}
			else
			{
				wordWrappedOutput.Add(outputLine);
			}
			return wordWrappedOutput;
		}

		/// <summary>
		/// Fixed-width slicing; the piece count rounds up, so "abcdefghij" with chunkSize 4 gives
		/// "abcd", "efgh" and "ij".
		/// </summary>
		private static IEnumerable<string> GetWrappedOutPut(string str, int chunkSize)
		{
			return Enumerable.Range(0, (str.Length + chunkSize - 1) / chunkSize).Select((int i) => str.Substring(i * chunkSize, Math.Min(chunkSize, str.Length - i * chunkSize)));
		}

		/// <summary>
		/// True when index is the last character or the next character is a space, so a cut right
		/// after index splits no word.
		/// </summary>
		private static bool IsWordBoundary(string outputLine, int index)
		{
			if (index == outputLine.Length - 1)
			{
				return true;
			}

			if (outputLine.ToCharArray()[index + 1] == ' ')
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Option 0 holds ON/OFF, option 1 the SIZE text and option 2 the FORMAT text; the local
		/// named size carries the format text. SIZE text that parses as an integer becomes the
		/// size. Non-empty text that does not parse, such as UNLIMITED, yields null and sets
		/// _sizeUnlimited. Empty text yields null and clears the flag.
		/// </summary>
		protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
		{
			OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
			OracleSQLPlusCommandParseResult output = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);

			//SET SERVEROUTPUT { ON | OFF } [SIZE { n | UNLIMITED }] [FOR[MAT] { WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED] }]
			//SET SERVEROUT { ON | OFF } [SI[ZE] { n | UNL[IMITED] }] [FOR[MAT] { WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED] }]

			bool isOn = OracleSQLPlusHelper.ValidateOnOffCOMMAND(output.OptionResults[0].Result) == true;

			string size = string.Empty;
			int outSize;
			int? actualSize = int.TryParse(output.OptionResults[1].Result, out outSize) ? outSize : null;
			_sizeUnlimited = !actualSize.HasValue && !string.IsNullOrEmpty(output.OptionResults[1].Result);

			size = output.OptionResults[2].Result;
			GetNextCommandStartIndex = () => { return output.NextCommandIndex; };

			return Tuple.Create(isOn, actualSize, size);
		}

		/// <summary>
		/// Matching is by case-insensitive prefix, so the WRA, WOR and TRU abbreviations work; any
		/// other text falls back to WORD_WRAPPED.
		/// </summary>
		private static OracleSQLPlusServerOutputFormatType ToFormat(string format)
		{
			OracleSQLPlusServerOutputFormatType vALUE = OracleSQLPlusServerOutputFormatType.WORD_WRAPPED;
			if (format.StartsWith("WRA", StringComparison.OrdinalIgnoreCase))
			{
				vALUE = OracleSQLPlusServerOutputFormatType.WRAPPED;
			}
			else if (format.StartsWith("WOR", StringComparison.OrdinalIgnoreCase))
			{
				vALUE = OracleSQLPlusServerOutputFormatType.WORD_WRAPPED;
			}
			else if (format.StartsWith("TRU", StringComparison.OrdinalIgnoreCase))
			{
				vALUE = OracleSQLPlusServerOutputFormatType.TRUNCATED;
			}
			return vALUE;
		}

		/// <summary>
		/// Each line is first trimmed of spaces. Lines within SET_LINE_SIZE pass through unchanged,
		/// and longer ones are wrapped, word-wrapped or truncated according to Format. When Format
		/// is NONE, a longer line is left out of the result.
		/// </summary>
		private string[] FormatOutput(ArrayList outputContainer)
		{
			List<string> output = new List<string>();
			foreach (object outputLine in outputContainer)
			{
				string formattedString = outputLine.ToString().Trim(' ');
				if (formattedString.Length <= Session.SET_LINE_SIZE.LINE_SIZE)
				{
					output.Add(formattedString);
				}
				else if (Format != OracleSQLPlusServerOutputFormatType.NONE)
				{
					switch (Format)
					{
						case OracleSQLPlusServerOutputFormatType.WRAPPED:
							output.AddRange(GetWrappedOutPut(formattedString, Session.SET_LINE_SIZE.LINE_SIZE));
							break;
						case OracleSQLPlusServerOutputFormatType.WORD_WRAPPED:
							foreach (string wordWrappedOutput in GetWordWrappedOutput(formattedString, Session.SET_LINE_SIZE.LINE_SIZE))
							{
								// Word-wrapped pieces also lose any leading separator characters.
								output.Add(wordWrappedOutput.TrimStart(OracleSQLPlusConstants.SEPRATOR_CHARS));
							}
							break;
						case OracleSQLPlusServerOutputFormatType.TRUNCATED:
							output.Add(GetTruncatedOutPut(formattedString, Session.SET_LINE_SIZE.LINE_SIZE));
							break;
					}

				}
			}
			return output.ToArray();
		}

		//The below is used when only SET SERVEROUTPUT ON/OFF is executed with no other attributes.
		public void SetValue(bool serverOutput)
		{
			Tuple<bool, int?, string> output = Tuple.Create(serverOutput, (int?)null, (string)null);
			_sizeUnlimited = false;
			SetValueInternal(output, Session);
		}

		/// <summary>
		/// Does nothing when off. When on, it disables DBMS_OUTPUT and enables it again with a size
		/// of 32767 instead of the stored Size.
		/// </summary>
		public void Reset()
		{
			if (IsOn)
			{
				DisableDBMSOuts(Session.UilConn, Session);
				Oracle.Tools.Shared.DataModel.CodeObjectUtilities.EnableDBMSOuts(Session.UilConn, Session.Provider, 32767);
			}
		}
	}
}
