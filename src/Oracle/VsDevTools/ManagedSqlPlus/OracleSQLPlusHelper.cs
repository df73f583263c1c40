/*
 * Provides static helpers for a SQL*Plus-style script runner: text clean-up and line splitting,
 * regex building for abbreviable command keywords, connection-string editing, quote and argument
 * validation, numeric conversion, simple statistics, and error reporting. For each command,
 * GetExecutor picks an executor. PreExecute echoes the prompted text, substitutes variables and
 * stores SQL commands as the session's buffered command. PostExecute counts and commits autocommit
 * work, formats results, fetches server output and appends autotrace text. Failures are raised
 * through OracleSQLPlusExceptionFactory, sorted by GetExceptionType, and turned by GetErrorMessage
 * into a message plus an editor diagnostic. The only static state is the two shared regexes and
 * the lazily built query-type table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using Oracle.Tools.Shared.DataTypes;
using Oracle.Tools.Shared.Stackparser;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.Workspace.Contracts;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Holds no instance state; every member is static, and several are string extension methods
    /// used by the script parser and the command executors.
    /// </summary>
    internal static class OracleSQLPlusHelper
    {
        public static Regex commentRegex =
          new Regex(COMMENT_REGEX, RegexOptions.CultureInvariant | RegexOptions.Compiled
            | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.Singleline);

        /// <summary>
        /// Matches any run of two or more whitespace characters, line breaks included, because the
        /// alternative \s also covers plain spaces; for example "a   b" has one match of three
        /// spaces. RemoveComments uses it to collapse such runs into a single space.
        /// </summary>
        public static Regex mutipleNewLine =
          new Regex("(?<mutiplebreaks>((\\n)|(\\n\\r)|(\\s)){2,})", RegexOptions.CultureInvariant | RegexOptions.Compiled
            | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);

        /// <summary>
        /// The group name "comments" is not read anywhere in this class; only whole-match
        /// replacement in RemoveComments uses the pattern.
        /// </summary>
        private const string COMMENT_REGEX =
          "(?<comments>((--[^\\n\\r]*)|(/\\*.*?\\*/)))";
        /// <summary>
        /// Lazily filled by ConvertQueryType on its first call and reused after that; it stays null
        /// until then.
        /// </summary>
        private static Dictionary<OracleSQLPlusStmtSubType, QueryType> queryMapping;

        #region Common

        /// <summary>
        /// Returns true only for the twelve CREATE subtypes listed here. Every other subtype,
        /// including those ConvertQueryType maps to Create or BEGIN but that are not listed here,
        /// gives false.
        /// </summary>
        internal static bool IsCreateStatement(OracleSQLPlusISQLCommand command)
        {
            return command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_UNKNOWN ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_TABLE ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_TYPE ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_JAVA ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE_LINK ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE ||
                   command.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY;
        }

        /// <summary>
        /// With isOn true, the message shows the character and its hex code, as built by
        /// GetShowCommandHexFormatMessage. Otherwise it is the command name followed by "OFF", for
        /// example "ESCAPE OFF", and the command keeps its original case in that branch.
        /// </summary>
        public static string GetSetCharCommandShowMessage(string command, bool isOn, string character)
        {
            string message = string.Empty;
            if (isOn)
            {
                message = GetShowCommandHexFormatMessage(command, character);
            }
            else
            {
                message = string.Format("{0} {1}", command, "OFF");
            }

            return message;
        }

        internal static string GetShowCommandHexFormatMessage(string command, string character)
        {
            // Only the first character is used for the hex part, so an empty character string
            // throws IndexOutOfRangeException. Example: command "ESCAPE" with character "\" gives:
            // escape "\" (hex 5c), since the code of '\' is 92, which is 0x5C in lowercase.
            return string.Format("{0} \"{1}\" (hex {2})", command.ToLowerInvariant(), character, Convert.ToInt32(character[0]).ToString("X").ToLowerInvariant());
        }

        /// <summary>
        /// Cuts value into consecutive pieces of MAX_COLUMN_WIDTH characters; only the last piece
        /// may be shorter. Example with width 3: "abcdefg" gives "abc", "def", "g", and "abcdef"
        /// gives "abc", "def". An empty value gives an empty list.
        /// </summary>
        internal static List<string> SplitValue(string value, int MAX_COLUMN_WIDTH)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < value.Length; i += MAX_COLUMN_WIDTH)
            {
                // At the final chunk, i + width is at least the length, so Substring(i) takes
                // whatever remains instead of reading past the end.
                if ((i + MAX_COLUMN_WIDTH) < value.Count())
                    result.Add(value.Substring(i, MAX_COLUMN_WIDTH));
                else
                    result.Add(value.Substring(i));
            }

            return result;
        }

        /// <summary>
        /// Blanks out comments first and then collapses whitespace, in that order, so the gaps left
        /// by removed comments merge with the whitespace around them. Example: "select 1 -- x\n
        /// from dual" becomes "select 1  \n from dual" after the first step, then "select 1 from
        /// dual".
        /// </summary>
        internal static string RemoveComments(string commandText)
        {
            string usablecommandText = commentRegex.Replace(commandText, OracleSQLPlusConstants.SPACE.ToString());
            usablecommandText = mutipleNewLine.Replace(usablecommandText, OracleSQLPlusConstants.SPACE.ToString());

            return usablecommandText;
        }

        #endregion

        #region Connection
        /// <summary>
        /// Throws the NOT_CONNECTED error when the session has no UIL connection object, or when
        /// that connection is Closed or Broken. Other states, such as Open, Connecting, Executing
        /// or Fetching, pass without error.
        /// </summary>
        public static void ValidateConnection(OracleSQLPlusSession sqpSession)
        {
            if (sqpSession.UilConn == null ||
                sqpSession.UilConn.State == ConnectionState.Closed ||
                sqpSession.UilConn.State == ConnectionState.Broken)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.NOT_CONNECTED, null);
            }
        }

        #endregion //Connection

        #region SQL COMMANDS' UTILITIES
        /// <summary>
        /// Splits on both SLASH_N and NEW_LINE and rejoins with NEW_LINE, so either separator comes
        /// out as NEW_LINE. StringSplitOptions.None keeps empty lines, so blank lines and a
        /// trailing break are preserved.
        /// </summary>
        internal static string ReplaceNewLine(string content)
        {
            string[] lines = content.Split(new string[] { OracleSQLPlusConstants.SLASH_N, OracleSQLPlusConstants.NEW_LINE }, StringSplitOptions.None);
            return string.Join(OracleSQLPlusConstants.NEW_LINE, lines);
        }

        /// <summary>
        /// Gives the zero-based index of the last line of the command's ModifiedSQL, or -1 when the
        /// command is null or has no text. Because SplitTextOnNewLine drops one trailing empty
        /// entry, text of two lines ending in a line break gives 1, not 2.
        /// </summary>
        internal static int GetLastLineIndex(OracleSQLPlusISQLCommand value)
        {
            int bufferLastLineIndex;
            if (value != null)
            {
                if (!string.IsNullOrEmpty(value.ModifiedSQL))
                {
                    bufferLastLineIndex = SplitTextOnNewLine(value.ModifiedSQL, false, true).Length - 1;
                }
                else
                {
                    bufferLastLineIndex = -1;
                }
            }
            else
            {
                bufferLastLineIndex = -1;
            }

            return bufferLastLineIndex;
        }

        /// <summary>
        /// Asks the provider for its type name for dataType, uppercases it invariantly, and looks
        /// up the PL/SQL type attributes known for the given database version. Only the Numeric
        /// category counts as numeric.
        /// </summary>
        internal static bool IsNumericDataType(Oracle.Management.Omo.DatabaseVersion version, DbProvider dbProvider, object dataType)
        {
            string providerDataType = dbProvider.GetProviderDbTypeName(dataType);
            TypeProperties typeProperties = TypeUtilsFactory.GetTypeUtils(version).GetPLSQLTypeAttributes(providerDataType.ToUpperInvariant());
            bool isNumericType = false;

            if (typeProperties.Type == Oracle.Tools.Shared.DataTypes.TypeInfo.Numeric)
            {
                isNumericType = true;
            }

            return isNumericType;
        }

        /// <summary>
        /// A hyphen at the very end of a line marks a continued line. The hyphen and the line break
        /// after it become a single space, so the pieces rejoin into one logical line. Null or
        /// empty input returns null, not an empty string.
        /// </summary>
        internal static string RemoveContinuationChar(this string data)
        {
            string cleanedUpContent = null;
            if (!string.IsNullOrEmpty(data))
            {
                // The char '-' concatenated with a string produces a string, so this searches for
                // the two- or three-character sequence of hyphen plus the platform newline, not a
                // single character.
                cleanedUpContent = data.Replace('-' + Environment.NewLine, OracleSQLPlusConstants.SPACE.ToString());
                // Runs after the platform-newline pass so that continuations ending in SLASH_N are
                // handled too, for text whose line breaks differ from Environment.NewLine.
                cleanedUpContent = cleanedUpContent.Replace('-' + OracleSQLPlusConstants.SLASH_N, OracleSQLPlusConstants.SPACE.ToString());
            }
            return cleanedUpContent;
        }

        /// <summary>
        /// Returns a boxed value of the CLR type that matches the provider's type name, or null
        /// when the name is none of the listed ones. TryParse uses the current culture and leaves
        /// zero on failure, so "abc" for an INT32 column becomes the int 0, not an error.
        /// </summary>
        internal static object ConvertToNumeric(DbProvider dbProvider, object dataType, string data)
        {
            object returnValue = null;
            string providerDataType = dbProvider.GetProviderDbTypeName(dataType);

            // Uppercasing lets provider names such as "Decimal" or "Int32" match the uppercase
            // case labels.
            switch (providerDataType.ToUpperInvariant())
            {
                case "DECIMAL":
                    decimal dataTypeParseValue = 0;
                    decimal.TryParse(data, out dataTypeParseValue);
                    returnValue = dataTypeParseValue;
                    break;
                case "DOUBLE":
                case "BINARYDOUBLE":
                    double doubleParseValue = 0;
                    double.TryParse(data, out doubleParseValue);
                    returnValue = doubleParseValue;
                    break;
                case "INT16":
                    short intParseValue16 = 0;
                    short.TryParse(data, out intParseValue16);
                    returnValue = intParseValue16;
                    break;
                case "INT32":
                    int intParseValue32 = 0;
                    int.TryParse(data, out intParseValue32);
                    returnValue = intParseValue32;
                    break;
                case "INT64":
                    long intParseValue64 = 0;
                    long.TryParse(data, out intParseValue64);
                    returnValue = intParseValue64;
                    break;
                case "BINARYFLOAT":
                    float floatValue = 0;
                    float.TryParse(data, out floatValue);
                    returnValue = floatValue;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Rebuilds what an echoed command looks like at the prompt. The first line gets the time
        /// text and the SQL prompt; each later line gets its one-based number padded with two
        /// spaces on each side. Example with prompt "SQL&gt; ", no time, DisplaySQL "select *\nfrom
        /// dual" and terminator ";": "SQL&gt; select *", a newline, "  2  from dual;".
        /// </summary>
        internal static string InsertSQLPrompt(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            // CR and LF are trimmed only from both ends of the terminator, so the terminator sits
            // directly after the last line and does not add an empty final line.
            string sqlStatement = command.DisplaySQL + command.StatementTerminator.Trim(new char[] { '\r', '\n' });

            string sqlIndent = string.Empty;
            // Drops one trailing empty entry, so a statement ending in a line break does not echo
            // an extra numbered blank line.
            string[] sqlLines = SplitTextOnNewLine(sqlStatement, false, true);

            String sqlPrompt = session.SET_SQLPROMPT.GetPromptValue();

            StringBuilder linesWithPrompt = new StringBuilder();
            string identator = sqlPrompt;

            for (int i = 0; i < sqlLines.Length; i++)
            {
                string sqlLine = sqlLines[i];
                // Read again for every line, so each echoed line carries the time text as it is at
                // that moment.
                string time = session.SET_TIME.GetTime();
                linesWithPrompt.Append(sqlIndent).Append(time);

                if (i == 0)
                {
                    linesWithPrompt.Append(identator);
                }
                else
                {
                    linesWithPrompt.Append(OracleSQLPlusConstants.SPACE).Append(OracleSQLPlusConstants.SPACE)
                        .Append(i + 1).Append(OracleSQLPlusConstants.SPACE).Append(OracleSQLPlusConstants.SPACE);
                }
                linesWithPrompt.Append(sqlLine);

                // The last line ends with a newline only when AppendNewLines allows it for this
                // subtype; every other line always ends with one.
                if (i == sqlLines.Length - 1)
                {
                    if (AppendNewLines(command))
                    {
                        linesWithPrompt.Append(Environment.NewLine);
                    }
                }
                else
                {
                    linesWithPrompt.Append(Environment.NewLine);
                }
                // In HTML markup mode the prefix written before each line grows by one "<br>" plus
                // CRLF per preceding line, so line three starts with two of them.
                if (session.SET_MARKUP.HTML)
                {
                    if (i < sqlLines.Length - 1)
                    {
                        sqlIndent += "<br>" + "\r\n";
                    }
                }
            }
            return linesWithPrompt.ToString();
        }
        #endregion

        #region Script Parser Utilities
        /// <summary>
        /// Trims the text, then handles three cases. Single- or double-quoted text loses its
        /// enclosing quotes, and doubled quotes of that kind collapse to one. Any other text is
        /// only trimmed. Example: " 'O''Neil' " becomes "O'Neil". Null or empty input is returned
        /// unchanged.
        /// </summary>
        internal static string TrimIdentifier(this string identifierValue)
        {
            if (!string.IsNullOrEmpty(identifierValue))
            {
                identifierValue = identifierValue.Trim();
                if (identifierValue[0] == '\'')
                {
                    identifierValue = removeenclosingquotes(identifierValue, '\'');
                    // Runs after the outer quotes are removed so that the doubled inner quotes are
                    // still intact when they are collapsed.
                    identifierValue = HandleDoubleOccurenceOfQuote(identifierValue, '\'');
                }
                else if (identifierValue[0] == '"')
                {
                    identifierValue = removeenclosingquotes(identifierValue, '"');
                    identifierValue = HandleDoubleOccurenceOfQuote(identifierValue, '"');
                }
                else
                {
                    identifierValue = identifierValue.Trim();
                }
            }
            return identifierValue;
        }

        /// <summary>
        /// Replaces every pair of the given quote with one, left to right. For example '' becomes '
        /// and '''' becomes ''.
        /// </summary>
        private static string HandleDoubleOccurenceOfQuote(string identifierValue, char quotes)
        {
            identifierValue = identifierValue.Replace(string.Concat(quotes, quotes), quotes.ToString());
            return identifierValue;
        }

        /// <summary>
        /// Keeps the text between the first and the last occurrence of the character. Example:
        /// "'abc'x" gives "abc", and the trailing x is dropped. When only one occurrence exists, as
        /// in "'abc", endPos is -1 and length is negative, so everything after the first character,
        /// "abc", is returned.
        /// </summary>
        private static string removeenclosingquotes(string identifierValue, char chracter)
        {
            int startPos = identifierValue.IndexOf(chracter) + 1;
            int endPos = identifierValue.LastIndexOf(chracter) - 1;
            int length = endPos - startPos + 1;
            // For a lone quote "'", startPos is 1 and the Substring(1) branch returns an empty
            // string.
            identifierValue = length < 0 ? identifierValue.Substring(startPos) : identifierValue.Substring(startPos, length);
            return identifierValue;
        }

        /// <summary>
        /// Looks up key in a semicolon-separated connection string, ignoring case and surrounding
        /// spaces in the names. Example: key "USER ID" in "User Id=hr;Data Source=db" gives "hr".
        /// Returns an empty string when the key is absent.
        /// </summary>
        internal static string GetPropertyFromConnectionString(string key, string connectionstring)
        {
            string connectionstringproperty = string.Empty;
            string[] connectionproperties = connectionstring.Split(";"[0]);
            foreach (string value in connectionproperties)
            {
                string[] currentproperty = value.Split("="[0]);
                if (key.Trim().Equals(currentproperty[0].Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    // The loop does not stop at the first hit, so when a key appears more than
                    // once, the value of the last occurrence is returned.
                    connectionstringproperty = currentproperty[1].Trim();
                }
            }
            return connectionstringproperty;
        }

        /// <summary>
        /// Turns one keyword in the form "ABBR[REST]" into a regex that accepts the mandatory part
        /// followed by any prefix of the optional part. Example: "DESC[RIBE]" becomes
        /// DESC((RIBE)|(RIB)|(RI)|(R))?, which matches DESC, DESCR, DESCRI, DESCRIB and DESCRIBE. A
        /// keyword without brackets is returned as it is.
        /// </summary>
        private static string GenerateShortCutRegexCore(string syntax)
        {
            string regex = string.Empty;
            syntax = syntax.Trim();
            // RemoveEmptyEntries drops the empty piece after the closing bracket, so tokens[0] is
            // the mandatory part and tokens[1] the optional one.
            string[] shortCutTokens = syntax.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
            regex = shortCutTokens[0];
            if (shortCutTokens.Length > 1)
            {
                string optionalPart = string.Empty;
                // Alternatives are emitted from longest to shortest, so at each position the regex
                // engine tries the longest prefix first.
                for (int i = 0; i <= shortCutTokens[1].Length - 1; i++)
                {
                    string token = shortCutTokens[1].Substring(0, shortCutTokens[1].Length - i);
                    string tokenInclosed = "(" + token + ")";
                    if (i != shortCutTokens[1].Length - 1)
                    {
                        tokenInclosed += "|";
                    }
                    optionalPart += tokenInclosed;
                }
                // The trailing "?" makes the whole optional group skippable, so the bare mandatory
                // part also matches.
                optionalPart = "(" + optionalPart + ")?";
                regex += optionalPart;
            }
            return regex;
        }

        /// <summary>
        /// Entry point for building keyword regexes; it treats every syntax as possibly multi-word.
        /// </summary>
        internal static string GenerateShortCutRegex(string syntax)
        {
            return GenraterateRegexForMultiWordSyntax(syntax);
        }

        #endregion//Script Parser Utilities

        #region StringUtilities

        /// <summary>
        /// Splits the syntax on spaces and tabs, builds a regex for each word with
        /// GenerateShortCutRegexCore, and joins them with \s+. Example: "SET AUTOT[RACE]" becomes
        /// SET\s+AUTOT((RACE)|(RAC)|(RA)|(R))?. The explicit \s+ matters because the matching
        /// helpers use IgnorePatternWhitespace, which ignores literal spaces in a pattern.
        /// </summary>
        internal static string GenraterateRegexForMultiWordSyntax(string syntax)
        {
            string regex = string.Empty;
            string[] strArray = syntax.Split(new char[] { OracleSQLPlusConstants.SPACE, '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strArray.Length; i++)
            {
                if (i < strArray.Length - 1)
                {
                    regex = regex + GenerateShortCutRegexCore(strArray[i]) + "\\s+";
                }
                else
                {
                    regex += GenerateShortCutRegexCore(strArray[i]);
                }
            }

            return regex;
        }

        /// <summary>
        /// Wraps pattern so that it must start at a line start or word boundary and end at a line
        /// end or word boundary, then succeeds on any such match anywhere in text. Example: pattern
        /// "DESC" matches "desc emp" but not "descx". The regex is built and compiled again on each
        /// call.
        /// </summary>
        internal static bool StartsWithMatch(string pattern, string text)
        {
            Regex re = new Regex("((^)|(\\b))" + pattern + "(($)|(\\b))", RegexOptions.Multiline
              | RegexOptions.Compiled
              | RegexOptions.Singleline
              | RegexOptions.IgnoreCase
              | RegexOptions.IgnorePatternWhitespace
              | RegexOptions.CultureInvariant
            );
            Match match = re.Match(text);

            if ((match != null) && match.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when the first match found is exactly as long as text, so the pattern must
        /// cover the whole string. Example: pattern "SET" against "set" is true, against "set x"
        /// false. Matching ignores case and culture, and literal whitespace in the pattern is
        /// ignored.
        /// </summary>
        internal static bool IsMatch(string pattern, string text)
        {
            Regex re = new Regex(pattern, RegexOptions.Multiline
               | RegexOptions.Compiled
               | RegexOptions.Singleline
               | RegexOptions.IgnoreCase
               | RegexOptions.IgnorePatternWhitespace
               | RegexOptions.CultureInvariant
             );

            Match match = re.Match(text);

            if (match != null && match.Success)
            {
                if (match.Length == text.Length)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Looks only at whether the UIL connection object is null; unlike ValidateConnection it
        /// does not check the connection state and does not throw.
        /// </summary>
        internal static bool NotConnected(OracleSQLPlusSession sQLPLUSSession)
        {
            return sQLPLUSSession.UilConn == null || sQLPLUSSession.UilConn == null;
        }

        /// <summary>
        /// Reports true when the record is longer than lineSize, or when it splits into more than
        /// one line.
        /// </summary>
        internal static bool IsMultiLine(int lineSize, string recordContent)
        {
            bool result = recordContent.Length > lineSize;

            var i = recordContent.LastIndexOfAny(new char[] { '\n' });

            // A line break that is the very last character is cut off before splitting, so a
            // single trailing break does not by itself count as a second line.
            if ((i != -1) && (i == recordContent.Length - 1))
            {
                recordContent = recordContent.Substring(0, i - 1);
            }

            bool containsnewLine = SplitTextOnNewLine(recordContent, false, true).Count<string>() > 1;

            return result || containsnewLine;
        }

        /// <summary>
        /// Rebuilds the connection string entry by entry, with a ";" after each one. The entry
        /// whose name equals key, ignoring case, is rewritten as name=value. If no entry matched
        /// and addIfNotExist is true, key=value is appended. Example: "Data Source=db;User Id=a"
        /// with key "user id" and value "b" gives "Data Source=db;User Id=b;".
        /// </summary>
        internal static string SetConnectionstringProperty(string connectionString, string key, string value, bool addIfNotExist = true)
        {
            string newconnectionstring = string.Empty;
            bool replaced = false;
            foreach (string token in connectionString.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] entry = token.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                // Names are compared without trimming, so " User Id" with a leading space does not
                // equal "User Id".
                if (entry[0].Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    entry[1] = value;
                    newconnectionstring += entry[0] + "=" + value + ";";
                    replaced = true;
                }
                else
                {
                    newconnectionstring += token + ";";
                }
            }

            if (addIfNotExist && !replaced)
            {
                newconnectionstring += key + "=" + value + ";";
            }

            return newconnectionstring;
        }

        /// <summary>
        /// Keeps every entry whose name is not key, ignoring case, and ends each kept entry with
        /// ";". Example: removing "Password" from "User Id=a;Password=p" gives "User Id=a;".
        /// </summary>
        internal static string RemoveConnectionStringProperty(string connectionString, string key)
        {
            string newconnectionstring = string.Empty;
            foreach (string token in connectionString.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] entry = token.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                if (!entry[0].Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    newconnectionstring += token + ";";
                }
            }

            return newconnectionstring;
        }

        /// <summary>
        /// Throws INSUFFICIENT_PRIVILEGES unless the connection's role, as reported through the
        /// provider, is SysDBA or SysOPER. Returns normally otherwise, despite the Is prefix.
        /// </summary>
        internal static void IsSYSDBAorSYSOPER(DbConnection oracleUILConn, DbProvider dbProvider)
        {
            if (oracleUILConn.Role(dbProvider) != DBAPrivilegeType.SysDBA &&
               oracleUILConn.Role(dbProvider) != DBAPrivilegeType.SysOPER)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.INSUFFICIENT_PRIVILEGES, null);
            }
        }

        /// <summary>
        /// Trims surrounding whitespace first and then all trailing semicolons. Example: " select 1
        /// ;; " becomes "select 1 ", keeping the space that stood before the semicolons. Null or
        /// empty input is returned unchanged.
        /// </summary>
        internal static String RemoveSemiColon(String query)
        {
            if (!string.IsNullOrEmpty(query))
            {
                query = query.Trim().TrimEnd(';');
            }

            return query;
        }

        /// <summary>
        /// Chooses how a command runs. SQL and PL/SQL commands, and EXECUTE, get the SQL statement
        /// executor. XQUERY and every other SQLPLUS-type command get the command executor. Anything
        /// else returns null, so callers must expect null.
        /// </summary>
        internal static OracleSQLPlusStatementExecutor GetExecutor(OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusSession session)
        {
            // XQUERY is excluded here even if it would otherwise count as a SQL command, so it
            // always reaches the command executor branch.
            if (OracleSQLPlusHelper.IsSQLCommand(sqlCommand) && sqlCommand.StmtSubType != OracleSQLPlusStmtSubType.G_S_XQUERY)
            {
                return new OracleSQLPlusSQLStatementExecutor(sqlCommand, session);

            }
            else if (sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS || sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_XQUERY)
            {
                return new OracleSQLPlusCommandExecutor(sqlCommand, session);
            }

            return null;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the third clause is "SQLPLUS type and EXECUTE
        /// subtype"; no other SQLPLUS subtype counts as SQL.
        /// </summary>
        internal static bool IsSQLCommand(OracleSQLPlusISQLCommand sqlCommand)
        {
            return sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_SQL ||
                   sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_PLSQL ||
                   sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS && sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_EXECUTE;
        }

        /// <summary>
        /// Decides whether InsertSQLPrompt ends the echoed command with a newline. It returns false
        /// for the listed comment, describe, host, show, history, SET-family and
        /// terminator-character subtypes, and true for every subtype not listed.
        /// </summary>
        private static bool AppendNewLines(OracleSQLPlusISQLCommand command)
        {
            bool shouldAppend = true;
            switch (command.StmtSubType)
            {
                case OracleSQLPlusStmtSubType.G_S_UNKNOWN:
                case OracleSQLPlusStmtSubType.G_S_COMMENT_SQL:
                case OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS:
                case OracleSQLPlusStmtSubType.G_S_DESCRIBE:
                case OracleSQLPlusStmtSubType.G_S_HOST:
                case OracleSQLPlusStmtSubType.G_S_HOSTALIAS:
                case OracleSQLPlusStmtSubType.G_S_SHOW:
                case OracleSQLPlusStmtSubType.G_S_SET:
                case OracleSQLPlusStmtSubType.G_S_SETLOGLEVEL:
                case OracleSQLPlusStmtSubType.G_S_LOADQUERYFILE:
                case OracleSQLPlusStmtSubType.G_S_SET_ARRAYSIZE:
                case OracleSQLPlusStmtSubType.G_S_SET_APPINFO:
                case OracleSQLPlusStmtSubType.G_S_SET_AUTOCOMMIT:
                case OracleSQLPlusStmtSubType.G_S_SET_AUTOPRINT:
                case OracleSQLPlusStmtSubType.G_S_SET_AUTOTRACE:
                case OracleSQLPlusStmtSubType.G_S_SET_COPYCOMMIT:
                case OracleSQLPlusStmtSubType.G_S_SET_ESCAPE:
                case OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK:
                case OracleSQLPlusStmtSubType.G_S_SET_OWA:
                case OracleSQLPlusStmtSubType.G_S_SET_GETPAGE:
                case OracleSQLPlusStmtSubType.G_S_SET_SERVEROUTPUT:
                case OracleSQLPlusStmtSubType.G_S_SET_SPOOL:
                case OracleSQLPlusStmtSubType.G_S_SET_TERM:
                case OracleSQLPlusStmtSubType.G_S_SET_TIMING:
                case OracleSQLPlusStmtSubType.G_S_SET_VERIFY:
                case OracleSQLPlusStmtSubType.G_S_SET_XQUERY:
                case OracleSQLPlusStmtSubType.G_S_SET_CONSTRAINT:
                case OracleSQLPlusStmtSubType.G_S_SET_ROLE:
                case OracleSQLPlusStmtSubType.G_S_SET_TRANSACTION:
                case OracleSQLPlusStmtSubType.G_S_SET_PAUSE:
                case OracleSQLPlusStmtSubType.G_S_SET_ECHO:
                case OracleSQLPlusStmtSubType.G_S_SET_DEFINE:
                case OracleSQLPlusStmtSubType.G_S_SET_SCAN:
                case OracleSQLPlusStmtSubType.G_S_SET_NULL:
                case OracleSQLPlusStmtSubType.G_S_SET_UNKNOWN:
                case OracleSQLPlusStmtSubType.G_S_SET_PAGESIZE:
                case OracleSQLPlusStmtSubType.G_S_SET_LINESIZE:
                case OracleSQLPlusStmtSubType.G_S_SET_LONG:
                case OracleSQLPlusStmtSubType.G_S_SET_COLSEP:
                case OracleSQLPlusStmtSubType.G_S_SET_HEADING:
                case OracleSQLPlusStmtSubType.G_S_SET_HEADINGSEP:
                case OracleSQLPlusStmtSubType.G_S_SET_WRAP:
                case OracleSQLPlusStmtSubType.G_S_SET_NUMBERWIDTH:
                case OracleSQLPlusStmtSubType.G_S_SET_NUMBERFORMAT:
                case OracleSQLPlusStmtSubType.G_S_SET_EXITC:
                case OracleSQLPlusStmtSubType.G_S_SET_TIME:
                case OracleSQLPlusStmtSubType.G_S_SET_LOBOFFSET:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLPROMPT:
                case OracleSQLPlusStmtSubType.G_S_SET_RECSEPCHAR:
                case OracleSQLPlusStmtSubType.G_S_SET_RECSEP:
                case OracleSQLPlusStmtSubType.G_S_SET_XQUERY_BASEURI:
                case OracleSQLPlusStmtSubType.G_S_SET_XQUERY_ORDERING:
                case OracleSQLPlusStmtSubType.G_S_SET_XQUERY_NODE:
                case OracleSQLPlusStmtSubType.G_S_SET_XQUERY_CONTEXT:
                case OracleSQLPlusStmtSubType.G_S_SET_COPYTYPECHECK:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLCASE:
                case OracleSQLPlusStmtSubType.G_S_SET_SUFFIX:
                case OracleSQLPlusStmtSubType.G_S_SET_ESCCHAR:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLBLANKLINES:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLTERMINATOR:
                case OracleSQLPlusStmtSubType.G_S_SET_SHOWMODE:
                case OracleSQLPlusStmtSubType.G_S_SET_FLAGGER:
                case OracleSQLPlusStmtSubType.G_S_SET_COLINVISIBLE:
                case OracleSQLPlusStmtSubType.G_S_SET_XMLOPTIMIZATIONCHECK:
                case OracleSQLPlusStmtSubType.G_S_SET_BLOCKTERMINATOR:
                case OracleSQLPlusStmtSubType.G_S_SET_CONCAT:
                case OracleSQLPlusStmtSubType.G_S_SET_ERRORLOGGING:
                case OracleSQLPlusStmtSubType.G_S_SET_DESCRIBE:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLNUMBER:
                case OracleSQLPlusStmtSubType.G_S_SET_MARKUP:
                case OracleSQLPlusStmtSubType.G_S_SET_TRIMS:
                case OracleSQLPlusStmtSubType.G_S_SET_TRIM:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLCONTINUE:
                case OracleSQLPlusStmtSubType.G_S_SET_UNDERLINE:
                case OracleSQLPlusStmtSubType.G_S_SET_INSTANCE:
                case OracleSQLPlusStmtSubType.G_S_SET_LONGCHUNKSIZE:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLPLUSCOMPATIBILITY:
                case OracleSQLPlusStmtSubType.G_S_SQLTERMINATOR_CHAR:
                case OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR_CHAR:
                case OracleSQLPlusStmtSubType.G_S_SET_NEWPAGE:
                case OracleSQLPlusStmtSubType.G_S_SET_EMBEDDED:
                case OracleSQLPlusStmtSubType.G_S_SET_SQLPREFIX:
                case OracleSQLPlusStmtSubType.G_S_SET_CMDSEP:
                case OracleSQLPlusStmtSubType.G_S_HISTORY:
                case OracleSQLPlusStmtSubType.G_S_SET_AUTORECOVERY:
                case OracleSQLPlusStmtSubType.G_S_SET_COLJSON:
                case OracleSQLPlusStmtSubType.G_S_SET_COMPATIBILITY:
                case OracleSQLPlusStmtSubType.G_S_SET_EDITFILE:
                case OracleSQLPlusStmtSubType.G_S_SET_FULLCOLNAME:
                case OracleSQLPlusStmtSubType.G_S_SET_FLUSH:
                case OracleSQLPlusStmtSubType.G_S_SET_HISTORY:
                case OracleSQLPlusStmtSubType.G_S_SET_LOBPREFETCH:
                case OracleSQLPlusStmtSubType.G_S_SET_LOGSOURCE:
                case OracleSQLPlusStmtSubType.G_S_SET_ROWPREFETCH:
                case OracleSQLPlusStmtSubType.G_S_SET_ROWLIMIT:
                case OracleSQLPlusStmtSubType.G_S_SET_SECUREDCOL:
                case OracleSQLPlusStmtSubType.G_S_SET_SHIFTINOUT:
                case OracleSQLPlusStmtSubType.G_S_SET_STATEMENTCACHE:
                case OracleSQLPlusStmtSubType.G_S_SET_TAB:
                    {
                        // Every case label above falls through to this single block, so adding a
                        // subtype to the list is enough to suppress its final newline.
                        shouldAppend = false;
                        break;
                    }
            }

            return shouldAppend;
        }

        #endregion //StringUtilities

        #region PrePostExecute
        /// <summary>
        /// Prepares a command before it runs, in a fixed order: echo, variable substitution,
        /// buffering, then handling of commands that cannot run.
        /// </summary>
        internal static void PreExecute(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command)
        {
            // Nested commands are not echoed, even when ECHO is on.
            if (session.SET_ECHO.IsOn && !command.NestedCommand)
            {
                var content = InsertSQLPrompt(command, session);
                session.WriteToOutputWindow(command, content, true);

                // When execution is cancelled during the echo, the method returns at once,
                // skipping substitution, buffering and HandleUnexecutableCommand.
                if (session.ExecutionCanceled())
                {
                    return;
                }
            }

            // Substitution happens only for commands that are supported, can execute, and allow
            // substitution, and only while DEFINE is on.
            if (!command.Unsupported && command.CanExecute)
            {
                if (session.SET_DEFINE.On && command.SupportsSubstitution)
                {
                    session.SubstituteVariables(command);
                }
            }

            // SQL and PL/SQL commands become the session's buffered command, except EXECUTE.
            // GenerateErrorMessageForDatabaseErrors later reports "/" and RUN errors against this
            // buffered command.
            if (IsSQLCommand(command) && command.StmtSubType != OracleSQLPlusStmtSubType.G_S_EXECUTE)
            {
                session.BufferedCommand = command;
            }

            // Always reached unless execution was cancelled during the echo, so it also sees
            // supported commands.
            session.HandleUnexecutableCommand(command);
        }

        /// <summary>
        /// Finishes a command after it has run, in this order: autocommit counting and commit,
        /// result formatting, server output, then autotrace. Messages are appended to
        /// ResultsToShowAfterCommandStatusOutput or written to the output window.
        /// </summary>
        internal static void PostExecute(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer resultContainer)
        {
            // DML commands and EXECUTE each add one to the autocommit counter. Other commands only
            // count when they are "/" or RUN and their result carries a DML command.
            if (session.IsDMLCommand(sqlCommand) || sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_EXECUTE)
            {
                session.SET_AUTOCOMMIT.CommandCounter++;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_SLASH || sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_RUN)
            {
                // For "/" and RUN, the re-run command's result container sits in Payload, and its
                // Command decides whether the run counted as DML.
                if (resultContainer != null && resultContainer.Payload != null && resultContainer.Payload is OracleSQLPlusIResultContainer)
                {
                    OracleSQLPlusIResultContainer iResultContainer = resultContainer.Payload as OracleSQLPlusIResultContainer;
                    if (iResultContainer != null && session.IsDMLCommand(iResultContainer.Command))
                    {
                        session.SET_AUTOCOMMIT.CommandCounter++;
                    }
                }
            }

            // Commit runs after every command, not only counted ones; an empty or null message
            // means nothing is shown.
            string autocommitMessage = session.SET_AUTOCOMMIT.Commit(session);
            if (!string.IsNullOrEmpty(autocommitMessage))
            {
                // Ensures the commit message ends with exactly the line break it already has, or
                // one added by AppendLine, so following output starts on a new line.
                if (!autocommitMessage.EndsWith(Environment.NewLine) && !autocommitMessage.EndsWith(OracleSQLPlusConstants.SLASH_N))
                    sqlCommand.ResultsToShowAfterCommandStatusOutput.AppendLine(autocommitMessage);
                else
                    sqlCommand.ResultsToShowAfterCommandStatusOutput.Append(autocommitMessage);
            }

            // A new formatter is created for every call, and it runs after the commit message has
            // been queued.
            OracleSQLPlusIFormattingService formattingService = new OracleSQLPlusImplicitResultSetFormatter();

            formattingService.Format(session, sqlCommand, resultContainer);

            // Server output is fetched only after PL/SQL blocks, "/", RUN, EXECUTE and CALL, and
            // only while SERVEROUTPUT is on.
            if (sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_PLSQL ||
                sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_SLASH ||
                sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_RUN ||
                sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_EXECUTE ||
                sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_CALL)
            {
                if (session.SET_SERVEROUTPUT.IsOn)
                {
                    string dbMsg = session.SET_SERVEROUTPUT.Fetch_DBMS_Output();
                    if (!string.IsNullOrEmpty(dbMsg))
                    {
                        // A newline is added when the fetched text does not already end with one,
                        // so the next output starts on its own line.
                        if (!dbMsg.EndsWith(Environment.NewLine) && !dbMsg.EndsWith(OracleSQLPlusConstants.SLASH_N))
                        {
                            dbMsg = string.Format("{0}{1}", dbMsg, Environment.NewLine);
                        }

                        session.WriteToOutputWindow(sqlCommand, dbMsg, false, false, true);
                    }
                }
            }

            // Autotrace text comes last and starts with a newline before it is wrapped by the
            // session.
            string autotraceMessage = session.SET_AUTOTRACE.Trace(sqlCommand);
            if (!string.IsNullOrEmpty(autotraceMessage))
            {
                sqlCommand.ResultsToShowAfterCommandStatusOutput.Append(session.Wrap(Environment.NewLine + autotraceMessage, false));
            }
        }

        /// <summary>
        /// Mimics identifier case folding: trimmed text that does not start with a double quote is
        /// uppercased invariantly, while quoted text keeps its case and its quotes. Example: " emp
        /// " becomes "EMP", and "\"Emp\"" stays "\"Emp\"". Null or empty input is returned
        /// unchanged.
        /// </summary>
        internal static string ProcessCharacterCase(string content)
        {
            string identifier = content;
            if (!string.IsNullOrEmpty(content))
            {
                identifier = content.Trim();
                if (!identifier.StartsWith("\""))
                {
                    identifier = identifier.ToUpperInvariant();
                }
            }

            return identifier;
        }

        /// <summary>
        /// Strips any leading run made of double quotes, single quotes, spaces and tabs, in any
        /// mix. Example: " \"'x'" becomes "x'". Trailing characters are untouched, and null stays
        /// null.
        /// </summary>
        internal static string TrimQuotationFromStart(string content)
        {
            if (content != null)
                content = content.TrimStart(new char[] { '"', '\'', OracleSQLPlusConstants.SPACE, '\t' });
            return content;
        }

        /// <summary>
        /// Maps a statement subtype to the QueryType used by QueryInfo. A subtype missing from the
        /// table yields the zero value of QueryType, because TryGetValue leaves its out argument at
        /// the default.
        /// </summary>
        internal static QueryType ConvertQueryType(OracleSQLPlusISQLCommand sqlCommand)
        {
            // The table is built once, on first use. Adding the same subtype twice in this block
            // would throw ArgumentException on that first call.
            if (queryMapping == null)
            {
                queryMapping = new Dictionary<OracleSQLPlusStmtSubType, QueryType>();
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_UNKNOWN, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ACCEPT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ALTER, QueryType.Alter);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ANALYZE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_APPEND, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ARCHIVE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ASSOCIATE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_AT, QueryType.At);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ATNESTED, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ATTRIBUTE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_AUDIT, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_BEGIN, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_BREAK, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_BTITLE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CALL, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CHANGE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CLEAR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_COLUMN, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_COMMENT_SQL, QueryType.Comment);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_COMMIT, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS, QueryType.Comment);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_COMPUTE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CONNECT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_COPY, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DECLARE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DEFINE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DEL_PLUS, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DELETE, QueryType.Delete);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DESCRIBE, QueryType.Desc);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DISASSOCIATE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DISCONNECT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_DROP, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_EDIT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_EXECUTE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_EXPAND, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_EXIT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_EXPLAIN, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_FLASHBACK, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_GET, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_GRANT, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_HOST, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_HOSTALIAS, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_HELP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_INPUT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_INSERT, QueryType.Insert);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_LIST, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_LOCK, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_MERGE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_NEWPAGE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_NOAUDIT, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ORADEBUG, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_PWORD, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_PLSQLLABEL, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_PAUSE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_PRINT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_PROMPT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_PURGE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_QUIT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_RENAME, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_RECOVER, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_REPFOOTER, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_REPHEADER, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_REVOKE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ROLLBACK_PLUS, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_ROLLBACK_SQL, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_RUN, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SAVE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SAVEPOINT, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SELECT, QueryType.Select);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SHOW, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SHUTDOWN, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SLASH, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SPOOL, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SQLPLUSPREFIX, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SQLTERMINATOR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_START, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_STARTUP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_STORE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_TIMING, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_TRUNCATE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_TTITLE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_UNDEFINE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_UPDATE, QueryType.Update);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_VALIDATE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_VARIABLE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_WHENEVER, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_WITH, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_XQUERY, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SETLOGLEVEL, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_LOADQUERYFILE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_ARRAYSIZE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_APPINFO, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_AUTOCOMMIT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_AUTOPRINT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_AUTOTRACE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_COPYCOMMIT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_ESCAPE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_OWA, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_GETPAGE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SERVEROUTPUT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SPOOL, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_TERM, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_TIMING, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_VERIFY, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_XQUERY, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_CONSTRAINT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_ROLE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_TRANSACTION, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_PAUSE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_ECHO, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_DEFINE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SCAN, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_NULL, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_UNKNOWN, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_PAGESIZE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_LINESIZE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_LONG, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_COLSEP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_HEADING, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_HEADINGSEP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_WRAP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_NUMBERWIDTH, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_NUMBERFORMAT, QueryType.OTHERS);


                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_HEADER, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_PACKAGE_BODY, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_PROCEDURE, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_TRIGGER, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_FUNCTION, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_TYPE, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY, QueryType.Create);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_JAVA, QueryType.BEGIN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_TABLE, QueryType.Create);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE, QueryType.Create);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_CONN, QueryType.Create);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_CREATE_UNKNOWN, QueryType.Create);

                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_FORALLEVENTS_STMTSUBTYPE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_FORALLSTMTS_STMTSUBTYPE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_BEFOREAFTER_SCRIPT, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_WORKSHEETNAME, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_BRIDGE, QueryType.UNKNOWN);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_EXITC, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_TIME, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_LOBOFFSET, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLPROMPT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_RECSEPCHAR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_RECSEP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_BASEURI, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_ORDERING, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_NODE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_CONTEXT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_COPYTYPECHECK, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLCASE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SUFFIX, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_ESCCHAR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLBLANKLINES, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLTERMINATOR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SHOWMODE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_FLAGGER, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_COLINVISIBLE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_XMLOPTIMIZATIONCHECK, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_BLOCKTERMINATOR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_CONCAT, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_ERRORLOGGING, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_DESCRIBE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLNUMBER, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_MARKUP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_TRIMS, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_TRIM, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLCONTINUE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_UNDERLINE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_INSTANCE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_LONGCHUNKSIZE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLPLUSCOMPATIBILITY, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SQLTERMINATOR_CHAR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR_CHAR, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_NEWPAGE, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_EMBEDDED, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLPREFIX, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_SET_CMDSEP, QueryType.OTHERS);
                queryMapping.Add(OracleSQLPlusStmtSubType.G_S_COMPOUND_STATEMENT, QueryType.OTHERS);
            }
            QueryType queryType;
            queryMapping.TryGetValue(sqlCommand.StmtSubType, out queryType);
            return queryType;
        }

        /// <summary>
        /// Timing applies to SQL commands, as IsSQLCommand defines them, and to the SQLPLUS "/"
        /// command that re-runs the buffer.
        /// </summary>
        internal static bool IsSetTimingSupported(OracleSQLPlusISQLCommand sqlCommand)
        {
            return IsSQLCommand(sqlCommand) || (sqlCommand.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS && sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_SLASH);
        }

        /// <summary>
        /// Copies the command's start and end lines, display text and Id into a new QueryInfo, and
        /// sets its QueryType through ConvertQueryType.
        /// </summary>
        internal static QueryInfo ConvertToQueryInfo(OracleSQLPlusISQLCommand sqlCommand)
        {
            return new QueryInfo
            {
                QueryType = OracleSQLPlusHelper.ConvertQueryType(sqlCommand),
                BeginPos = sqlCommand.StartLine,
                EndPos = sqlCommand.EndLine,
                QueryString = sqlCommand.DisplaySQL,
                Id = sqlCommand.Id
            };
        }

        /// <summary>
        /// Uses invariant-culture title casing, which leaves words that are entirely uppercase as
        /// they are. Example: "hello WORLD" becomes "Hello WORLD". Null stays null.
        /// </summary>
        internal static string ToTitleCase(string content)
        {
            if (content != null)
                content = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(content);
            return content;
        }

        #endregion

        /// <summary>
        /// Sorts an exception into one of four kinds. Oracle client exceptions, found by type name,
        /// become SQL. An OracleSQLPlusException with an unsupported-command code becomes
        /// UNSUPPORTED; any other OracleSQLPlusException becomes SQLPLUS. Every other exception
        /// becomes OSERRORS.
        /// </summary>
        internal static OracleSQLPlusExceptionType GetExceptionType(Exception ex)
        {
            OracleSQLPlusExceptionType exceptionType = OracleSQLPlusExceptionType.OSERRORS;
            if (IsSQLError(ex))
            {
                exceptionType = OracleSQLPlusExceptionType.SQL;
            }
            else if (IsSQLPlusError(ex) && !IsUnsupportedCommand(ex))
            {
                exceptionType = OracleSQLPlusExceptionType.SQLPLUS;
            }
            else if (!IsSQLPlusError(ex))
            {
                exceptionType = OracleSQLPlusExceptionType.OSERRORS;
            }
            else if (IsUnsupportedCommand(ex))
            {
                exceptionType = OracleSQLPlusExceptionType.UNSUPPORTED;
            }
            else
            {
                exceptionType = OracleSQLPlusExceptionType.UNKOWN;
            }

            return exceptionType;
        }

        #region exceptions
        /// <summary>
        /// Always throws. isSupported false picks the UNSUPPORTED codes and true picks the UNKNOWN
        /// codes, while the number of words in the shortened text picks the "beginning ignored"
        /// variant or the plain one.
        /// </summary>
        internal static void RaiseUnkownCommandException(OracleSQLPlusISQLCommand cmd, bool isSupported)
        {
            string commandSQL = cmd.ModifiedSQL;
            if (!string.IsNullOrEmpty(commandSQL))
            {
                // Text longer than 10 characters is cut to its first 9 plus "...". Example:
                // "SELECTX FROM" (12 characters) becomes "SELECTX F...". Text of exactly 10
                // characters is kept whole.
                commandSQL = commandSQL.Length > 10 ? commandSQL.Substring(0, 9) + "..." : commandSQL;
            }

            // Counts runs of non-whitespace in the shortened text. "SELECTX F..." has 2, so the
            // "beginning ignored" code is used; a single word gives the plain code.
            int tokenCount = commandSQL != null ? Regex.Matches(commandSQL, @"[\S]+").Count : 0;
            if (tokenCount > 1)
            {
                if (!isSupported)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_BEGINNING_IGNORED, commandSQL);
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_BEGINNING_IGNORED, commandSQL);
                }
            }
            else
            {
                if (!isSupported)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_IGNORED, commandSQL);
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_IGNORED, commandSQL);
                }
            }
        }

        /// <summary>
        /// Same shortening and word counting as RaiseUnkownCommandException, but the flag has the
        /// opposite sense: unsupported true picks the UNSUPPORTED codes. Always throws.
        /// </summary>
        internal static void RaiseUnkownOrUnSupportedCommandException(string commandsql, bool unsupported)
        {
            if (!string.IsNullOrEmpty(commandsql))
            {
                commandsql = commandsql.Length > 10 ? commandsql.Substring(0, 9) + "..." : commandsql;
            }

            int tokenCount = commandsql != null ? Regex.Matches(commandsql, @"[\S]+").Count : 0;
            if (tokenCount > 1)
            {
                if (unsupported)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_BEGINNING_IGNORED, commandsql);
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_BEGINNING_IGNORED, commandsql);
                }
            }
            else
            {
                if (unsupported)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_IGNORED, commandsql);
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_IGNORED, commandsql);
                }
            }
        }

        /// <summary>
        /// Always throws; which error depends on how far the SET command can be parsed.
        /// </summary>
        internal static void RaiseUnknownSetCommandOption(OracleSQLPlusISQLCommand sqlCommand)
        {
            string setCmdToken = OracleSQLPlusScriptParser.ParseSetCommandToken(sqlCommand.ModifiedSQL);
            // When no option token can be parsed, the first three characters are taken as the
            // command word and the text after them as its argument.
            if (string.IsNullOrEmpty(setCmdToken))
            {
                string command = string.Empty;

                if (sqlCommand.ModifiedSQL.Length >= 3)
                {
                    command = sqlCommand.ModifiedSQL.Substring(0, 3);
                }

                string subcommand = string.Empty;
                // The argument is only taken when the fourth character is not a letter, so "SETX"
                // yields the command "SET" with no argument.
                if (sqlCommand.ModifiedSQL.Length > 3 && !char.IsLetter(sqlCommand.ModifiedSQL[3]))
                {
                    for (int i = 3; i < sqlCommand.ModifiedSQL.Length; i++)
                    {
                        if (char.IsWhiteSpace(sqlCommand.ModifiedSQL[i]))
                        {
                            // The loop keeps the text from index 3 up to and including the last
                            // whitespace character, so "SET a b" gives " a ", which is trimmed to
                            // "a".
                            subcommand = sqlCommand.ModifiedSQL.Substring(3, i - 3 + 1);
                        }
                    }

                    if (string.IsNullOrEmpty(subcommand))
                    {
                        subcommand = sqlCommand.ModifiedSQL.Substring(3, sqlCommand.ModifiedSQL.Length - 3);
                    }
                }

                subcommand = subcommand.Trim();
                // A bare "SET" reports the missing argument; a SET with an argument goes to the
                // string overload, which throws the unknown-option error.
                if (command.Equals("SET", StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(subcommand))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_COMMAND_ARGUMENT_MISSING, null);
                    }
                    else
                    {
                        subcommand = RaiseUnknownSetCommandOption(subcommand);
                    }
                }

                // Reached when the first three characters are not "SET"; the command is then
                // reported as unknown.
                RaiseUnkownCommandException(sqlCommand, true);
            }

            // With a parsed option token, the string overload throws the unknown-option error, so
            // the assignment never completes.
            setCmdToken = RaiseUnknownSetCommandOption(setCmdToken);
        }

        /// <summary>
        /// Always throws, so its string return value is never produced. Uses the same shortening as
        /// above: over 10 characters becomes the first 9 plus "...". More than one word gives the
        /// "beginning ignored" code. Example: "abc" gives UNKNOWN_SET_OPTION with "abc".
        /// </summary>
        internal static string RaiseUnknownSetCommandOption(string setCmdToken)
        {
            if (!string.IsNullOrEmpty(setCmdToken))
            {
                setCmdToken = setCmdToken.Length > 10 ? setCmdToken.Substring(0, 9) + "..." : setCmdToken;
            }

            int tokenCount = setCmdToken != null ? Regex.Matches(setCmdToken, @"[\S]+").Count : 0;
            if (tokenCount > 1)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION_BEGINNING_IGNORED, setCmdToken);
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION, setCmdToken);
            }
        }

        /// <summary>
        /// Checks the trimmed content against both quote kinds; each check only does anything when
        /// the content starts with that kind of quote. Null is accepted without error.
        /// </summary>
        internal static void ValidateQuotations(string content, string errorMessageToappend = "")
        {
            if (content != null)
            {
                content = content.Trim();
                ValidateQuote(content, '"', errorMessageToappend);
                ValidateQuote(content, '\'', errorMessageToappend);
            }
        }

        /// <summary>
        /// Content starting with the quote must also end with it and contain an even number of that
        /// quote. Example: "'abc" throws because it does not end with the quote. A lone "'" starts
        /// and ends with the quote but has a count of one, so the count check throws.
        /// </summary>
        private static void ValidateQuote(string content, char quote, string errorMessageToappend = "")
        {
            if (content.StartsWith(quote.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                if (!content.EndsWith(quote.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(errorMessageToappend))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.STRING_MISSING_TERMINATING_QUOTE, content, quote, string.Empty);
                    }
                    else
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.STRING_MISSING_TERMINATING_QUOTE, content, quote, errorMessageToappend);
                    }
                }

                // Runs only after the end check passes, catching cases such as "'a'b'", which ends
                // correctly but has 3 quotes.
                EnsureQuoteCount(content, quote);
            }
        }

        /// <summary>
        /// Counts the quote anywhere in the content, so doubled quotes inside, as in "'it''s'" (4
        /// quotes), keep the count even.
        /// </summary>
        private static void EnsureQuoteCount(string content, char quote)
        {
            int count = content.Count(c => c == quote);

            if (count % 2 != 0)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.STRING_MISSING_TERMINATING_QUOTE, content, quote, string.Empty);
            }
        }

        /// <summary>
        /// Throws STRING_EXPECTED_BUT_NOT_FOUND for null or empty text; whitespace-only text
        /// passes.
        /// </summary>
        internal static void ValidateNullValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.STRING_EXPECTED_BUT_NOT_FOUND, null);
            }
        }

        /// <summary>
        /// Throws UNKNOWN_SET_OPTION with the value when anything is left over; null or empty means
        /// there is no extra option and the method returns.
        /// </summary>
        internal static void RaiseUnknownOption(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION, value);
            }
        }

        /// <summary>
        /// The length check counts any quotes, so "'x'" has length 3 and throws, while the message
        /// shows the unquoted text "x" and the maximum of 1.
        /// </summary>
        internal static void EnsureSingleCharacter(string value)
        {
            if (value.Length > 1)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.STRING_IS_TOO_LONG_MAXIMUM_SIZE_IS_N_CHARACTER,
                                                         RemoveQuotesFromStringIfQuoted(value), 1);
            }
        }

        #endregion//exceptions

        /// <summary>
        /// Counts rows in ALL_TABLES for the owner and table name and returns true for a count
        /// above zero. When no schema is given, the USER ID from the connection string is used.
        /// </summary>
        internal static bool TableExists(DbConnection dbConnection, string schemaName, string TableName, OracleSQLPlusSession session)
        {
            bool bRetVal = false;

            if (string.IsNullOrEmpty(schemaName))
            {
                // Returns an empty string if the connection string has no USER ID, and an empty
                // owner then matches no row.
                schemaName = GetPropertyFromConnectionString("USER ID", dbConnection.ConnectionString);
            }

            string commandSQL = @" SELECT
                                 count(*)
                                 FROM
                                 ALL_TABLES
                                 WHERE
                                  OWNER = :owner  and TABLE_NAME = :tableName";

            DbCommand dbCommand = dbConnection.CreateCommand(session);
            dbCommand.CommandText = commandSQL;

            DbParameter ownerParameter = dbCommand.CreateParameter();
            ownerParameter.ParameterName = "owner";
            // Names are case-folded like identifiers first and only then lose their quotes. So
            // "emp" becomes "EMP", while "\"MyTab\"" becomes "MyTab" with its case kept.
            ownerParameter.Value = RemoveQuotesFromStringIfQuoted(ProcessCharacterCase(schemaName));
            dbCommand.Parameters.Add(ownerParameter);

            DbParameter tableNameParameter = dbCommand.CreateParameter();
            tableNameParameter.ParameterName = "tableName";
            tableNameParameter.Value = RemoveQuotesFromStringIfQuoted(ProcessCharacterCase(TableName));
            dbCommand.Parameters.Add(tableNameParameter);

            // The cast to decimal relies on the provider returning the count as decimal; any other
            // boxed type throws InvalidCastException.
            decimal messageCount = (decimal)dbCommand.ExecuteScalar();

            if (messageCount > 0)
            {
                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// True only for an OracleSQLPlusException carrying one of the three unsupported-command
        /// codes. Any other exception, or null, gives false.
        /// </summary>
        internal static bool IsUnsupportedCommand(Exception exception)
        {
            OracleSQLPlusException oracleException = exception as OracleSQLPlusException;
            if (oracleException != null)
            {
                if (oracleException.ErrorCode == OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_IGNORED ||
                    oracleException.ErrorCode == OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_BEGINNING_IGNORED ||
                    oracleException.ErrorCode == OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_OPTION)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only for an OracleSQLPlusException carrying one of the unknown-command or
        /// unknown-SET-option codes; all other exceptions give false.
        /// </summary>
        internal static bool IsUnKnownCommand(Exception exception)
        {
            OracleSQLPlusException oracleException = exception as OracleSQLPlusException;
            if (oracleException != null)
            {
                if (oracleException.ErrorCode == OracleSQLPlusErrorCode.UNKNOWN_COMMAND_BEGINNING_IGNORED ||
                    oracleException.ErrorCode == OracleSQLPlusErrorCode.UNKNOWN_COMMAND_IGNORED ||
                    oracleException.ErrorCode == OracleSQLPlusErrorCode.UNKNOWN_COMMAND_OPTION ||
                    oracleException.ErrorCode == OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION ||
                    oracleException.ErrorCode == OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION_BEGINNING_IGNORED)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the exception's exact full type name with the two Oracle client exception
        /// names, ignoring case, so neither client assembly has to be referenced here. Subclasses
        /// of those types carry a different name and do not match.
        /// </summary>
        internal static bool IsSQLError(Exception ex)
        {
            ex.Message.Trim();
            return ex.GetType().FullName.Equals("Oracle.ManagedDataAccess.Client.OracleException", StringComparison.OrdinalIgnoreCase) ||
                   ex.GetType().FullName.Equals("Oracle.DataAccess.Client.OracleException", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsSQLPlusError(Exception ex)
        {
            return ex is OracleSQLPlusException;
        }

        #region Common Utilities

        /// <summary>
        /// Returns true for "ON", false for "OFF", ignoring case and surrounding spaces, and null
        /// for anything else, so callers can tell a missing or unknown value apart. Null input
        /// throws.
        /// </summary>
        internal static bool? ValidateOnOffCOMMAND(string commandArguments)
        {
            bool? result = null;
            if (string.Equals(commandArguments.Trim(), "ON", StringComparison.OrdinalIgnoreCase))
            {
                result = true;
            }
            else if (string.Equals(commandArguments.Trim(), "OFF", StringComparison.OrdinalIgnoreCase))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// True when the trimmed text starts with a double or single quote; the closing quote is
        /// not checked here.
        /// </summary>
        internal static bool IsQuoted(this string argument)
        {
            argument = argument.Trim();
            if (argument.StartsWith('"'.ToString(), StringComparison.OrdinalIgnoreCase) ||
                argument.StartsWith('\''.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lowercases the name and wraps the value in double quotes. Example: ("ESCAPE", "\")
        /// gives: escape "\".
        /// </summary>
        internal static string GetSingleArgumentQuotedMessage(string name, string value)
        {
            return string.Format("{0} \"{1}\"", name.ToLowerInvariant(), value);
        }

        /// <summary>
        /// Same as the quoted form but without quotes, and value is formatted through
        /// string.Format, so numbers and booleans work too.
        /// </summary>
        internal static string GetSingleArgumentNotQuotedMessage(string name, object value)
        {
            return string.Format("{0} {1}", name.ToLowerInvariant(), value);
        }

        /// <summary>
        /// This method is supposed to give the token and where it ends.
        /// </summary>
        internal static Tuple<string, int> GetFirstStringToken(string commandText, bool retainEnclosingQuotation = false, Boolean validateQuotations = true, bool returnEscapedString = true, bool removeQuotes = false)
        {
            // Item1 of the result is the token, and Item2 is the offset where it ends in
            // commandText; -1 is returned only when the unquoted split yields no pieces.
            string stringToken = string.Empty;
            int currentIndex = -1;
            if (!IsQuoted(commandText))
            {
                // For unquoted text, the token is everything before the first separator character,
                // and the end offset is that separator's index, or the length when there is none.
                string[] tokens = commandText.Split(OracleSQLPlusConstants.SEPRATOR_CHARS);
                if (tokens.Length > 0)
                {
                    stringToken = tokens[0];
                    currentIndex = EndIndexOfArgument(commandText);
                }
            }
            else
            {
                // The quote character is read from the trimmed text, while the scan below starts
                // at index 1 of the untrimmed text.
                var quote = commandText.Trim()[0];
                bool quoteEnded = false;
                var result = quote.ToString();
                var i = 1;
                // Walks the quoted text and copies characters into result. Two quotes in a row are
                // copied together and skipped as one unit. A single quote followed by a space or
                // tab closes the token. A quote followed by anything else, or standing at the very
                // end, is copied and the scan continues.
                for (; i < commandText.Length; i++)
                {
                    var currentChar = commandText[i];
                    if (quote == currentChar)
                    {
                        // Example: in "'it''s' rest", the quotes at 3 and 4 are copied as a pair.
                        // The quote at 6 is followed by a space, so the token ends there with
                        // result "'it''s'".
                        if (((i + 1) < commandText.Length) && quote == commandText[i + 1])
                        {
                            result += commandText[i];
                            i++;
                            result += commandText[i];
                        }
                        else
                        {
                            if (((i + 1) < commandText.Length) && IsCharWordSeprator(commandText[i + 1]))
                            {
                                result += commandText[i];
                                quoteEnded = true;
                                break;
                            }
                            else
                            {
                                result += commandText[i];
                            }
                        }
                    }
                    else
                    {
                        result += commandText[i];
                    }
                }

                // Only runs when no closing quote followed by a separator was found, such as
                // "'abc'" at the end of the text or an unterminated "'abc". ValidateQuotations
                // then throws if the quotes do not pair up.
                if(!quoteEnded && validateQuotations)
                {
                    OracleSQLPlusHelper.ValidateQuotations(result);
                }

                // Enclosing quotes are kept only when retainEnclosingQuotation is true and
                // removeQuotes is false; otherwise they are removed when both ends carry the same
                // kind of quote.
                if (retainEnclosingQuotation && !removeQuotes)
                {
                    stringToken = result;
                }
                else
                {
                    stringToken = RemoveQuotesFromStringIfQuoted(result);
                }

                // By default doubled quotes stay as they are, as in "it''s". Passing
                // returnEscapedString false collapses them, as in "it's".
                stringToken = returnEscapedString ? stringToken : HandleDoubleOccurenceOfQuote(stringToken, quote);

                // The offset is one past the closing quote, which is the separator's index. In the
                // "'it''s' rest" example that is 7. When the scan reaches the end, the offset is
                // one past the text's length.
                currentIndex = i + 1;
            }

            return new Tuple<string, int>(stringToken, currentIndex);
        }

        /// <summary>
        /// Returns the index of the first separator character, or the full length when there is
        /// none. Example: "abc def" gives 3, assuming a space is among the separator characters, as
        /// the tokenizing code here treats it.
        /// </summary>
        internal static int EndIndexOfArgument(string commandArguments)
        {
            int index = commandArguments.Length;
            int spaceIndex = commandArguments.IndexOfAny(OracleSQLPlusConstants.SEPRATOR_CHARS);
            if (spaceIndex != -1)
            {
                index = spaceIndex;
            }
            return index;
        }

        /// <summary>
        /// Accepts only whole numbers that fit in Int32, parsed with the current culture. "12.5"
        /// and values outside the Int32 range give false.
        /// </summary>
        internal static bool IsNumber(string text)
        {
            int number;
            return Int32.TryParse(text, out number);
        }

        /// <summary>
        /// Joins "SET", a space and the name, for example "SET ECHO"; the name's case is kept.
        /// </summary>
        internal static string GetSetCommandName(string name)
        {
            return string.Concat("SET", OracleSQLPlusConstants.SPACE.ToString(), name);
        }

        /// <summary>
        /// Adds the trimmed result under name only when the option parser actually matched one of
        /// its possibilities; unmatched options leave the list unchanged.
        /// </summary>
        internal static void AddOption(List<Tuple<string, string>> propertyNameValues, string name, OracleSQLPlusOptionParseResult optionParseResult)
        {
            if (optionParseResult.MatchedPossibility != null)
            {
                propertyNameValues.Add(new Tuple<string, string>(name, optionParseResult.Result.Trim()));
            }
        }

        /// <summary>
        /// Removes one pair of matching outer quotes, double or single, when the text is at least 2
        /// characters long. Example: "'abc'" gives "abc", and "\"\"" gives an empty string. Mixed
        /// quotes such as "'abc\"" are returned unchanged.
        /// </summary>
        internal static string RemoveQuotesFromStringIfQuoted(this string name)
        {
            string result = null;
            int nameLength = name.Length;
            if (nameLength >= 2)
            {
                if ((name[0] == '"' && name[nameLength - 1] == '"') ||
                    (name[0] == '\'' && name[nameLength - 1] == '\''))
                {
                    result = name.Substring(1, nameLength - 2);
                }
                else
                {
                    result = name;
                }
            }
            else
            {
                result = name;
            }
            return result;
        }

        /// <summary>
        /// Returns the first match with the same options as IsMatch, without requiring it to cover
        /// the whole text; callers check Success themselves.
        /// </summary>
        internal static Match Match(string pattern, string text)
        {
            Regex re = new Regex(pattern, RegexOptions.Multiline
               | RegexOptions.Compiled
               | RegexOptions.Singleline
               | RegexOptions.IgnoreCase
               | RegexOptions.IgnorePatternWhitespace
               | RegexOptions.CultureInvariant
             );

            return re.Match(text);
        }

        /// <summary>
        /// Splits a possibly qualified name into schema and table; both outputs are null for null
        /// or empty input. Unquoted names split at the first dot: "hr.emp" gives "hr" and "emp". A
        /// name without a dot becomes the table only.
        /// </summary>
        internal static void GetSchemaAndTableName(string compositeName, out string schemName, out string tablename)
        {
            schemName = null;
            tablename = null;
            if (string.IsNullOrEmpty(compositeName))
            {
                return;
            }

            if (compositeName.StartsWith("\""))
            {
                // Finds the quote that closes the leading quoted part. If that quote is the last
                // character, the whole text is a single quoted table name, as with "\"T\"".
                var index = compositeName.IndexOf('"', 1);
                if (compositeName.Length - 1 == index)
                {
                    tablename = compositeName;
                    return;
                }
                else
                {
                    // The schema keeps its quotes, and the table starts two characters after the
                    // closing quote, skipping the dot. Example: "\"My Schema\".T" gives schema
                    // "\"My Schema\"" and table "T".
                    schemName = compositeName.Substring(0, index + 1);
                    tablename = compositeName.Substring(index + 2);
                }
            }
            else
            {
                // Only the first dot counts, so a quoted table after an unquoted schema, as in
                // hr."a.b", keeps its inner dot.
                var dotIndex = compositeName.IndexOf('.');
                if (dotIndex > -1)
                {
                    schemName = compositeName.Substring(0, dotIndex);
                    tablename = compositeName.Substring(dotIndex + 1);
                }
                else
                {
                    tablename = compositeName;
                }
            }
        }

        /// <summary>
        /// Only a space or a tab counts as a word separator here; line breaks do not.
        /// </summary>
        internal static bool IsCharWordSeprator(char character)
        {
            if (character == OracleSQLPlusConstants.SPACE || character == '\t')
                return true;
            return false;
        }

        /// <summary>
        /// Splits on the separator characters, keeping empty pieces; null or empty input returns an
        /// empty array rather than one empty element.
        /// </summary>
        internal static string[] Split(string data)
        {
            string[] tokens = new string[0];
            if (!string.IsNullOrEmpty(data))
            {
                tokens = data.Split(OracleSQLPlusConstants.SEPRATOR_CHARS);
            }

            return tokens;
        }

        /// <summary>
        /// Turns every tab into a space; null or empty input returns an empty string.
        /// </summary>
        internal static string ReplaceTabWithSpace(string objectType)
        {
            string lines = string.Empty;
            if (!string.IsNullOrEmpty(objectType))
            {
                lines = objectType.Replace('\t', OracleSQLPlusConstants.SPACE);
            }
            return lines;
        }

        /// <summary>
        /// Builds the same message that RaiseUnknownSetCommandOption throws, with the same
        /// shortening rule (over 10 characters becomes the first 9 plus "..."), but returns it
        /// instead of throwing.
        /// </summary>
        internal static string GetUnknownSetOptionMessage(string setCmdToken)
        {
            if (!string.IsNullOrEmpty(setCmdToken))
            {
                setCmdToken = setCmdToken.Length > 10 ? setCmdToken.Substring(0, 9) + "..." : setCmdToken;
            }

            int tokenCount = setCmdToken != null ? Regex.Matches(setCmdToken, @"[\S]+").Count : 0;
            if (tokenCount > 1)
            {
                return string.Format(OracleSQLPlusErrorMessages.UNKNOWN_SET_OPTION_BEGINNING_IGNORED, setCmdToken);
            }
            else
            {
                return string.Format(OracleSQLPlusErrorMessages.UNKNOWN_SET_OPTION, setCmdToken);
            }
        }

        /// <summary>
        /// Splits command text into tokens, where quoted strings, doubled quotes included, count as
        /// one token and keep their quotes. Each token's Start is its index in the full text. The
        /// loop skips spaces and tabs before each token.
        /// </summary>
        internal static List<Token> GetTokens(this string commadText)
        {
            List<Token> tokens = new List<Token>();
            for (int i = 0; i < commadText.Length;)
            {
                while (i < commadText.Length && OracleSQLPlusHelper.IsCharWordSeprator(commadText[i]))
                {
                    i++;
                }

                if (i >= commadText.Length)
                {
                    break;
                }

                // Quotes are kept, and with validateQuotations left at true, an unterminated
                // quoted string throws from here.
                Tuple<string, int> fStringToken = OracleSQLPlusHelper.GetFirstStringToken(commadText.Substring(i), true);

                if (!string.IsNullOrEmpty(fStringToken.Item1))
                {
                    tokens.Add(new Token() { Value = fStringToken.Item1, Start = i, End = fStringToken.Item2 - 1 });
                }
                // Item2 is measured from the substring that starts at i, so adding it moves i to
                // the separator or end that follows the token.
                i = i + fStringToken.Item2;
            }

            return tokens;

        }

        /// <summary>
        /// Sums the items and divides by the count; an empty list gives 0.0 / 0, which is NaN for
        /// double.
        /// </summary>
        internal static double Mean(List<double> list)
        {
            double mean = 0.0;
            for (int i = 0; i < list.Count; i++)
            {
                mean = mean + list[i];
            }

            return mean / list.Count;
        }

        internal static float Mean(List<float> list)
        {
            float mean = 0.0f;
            for (int i = 0; i < list.Count; i++)
            {
                mean = mean + list[i];
            }
            return mean / list.Count;
        }

        /// <summary>
        /// The long values are added into a double, so large sums do not overflow as long
        /// arithmetic would.
        /// </summary>
        internal static double Mean(List<long> list)
        {
            double mean = 0.0;
            for (int i = 0; i < list.Count; i++)
            {
                mean = mean + list[i];
            }

            return mean / list.Count;
        }

        /// <summary>
        /// With decimal, an empty list throws DivideByZeroException instead of returning NaN.
        /// </summary>
        internal static decimal Mean(List<decimal> list)
        {
            decimal mean = 0.0m;
            for (int i = 0; i < list.Count; i++)
            {
                mean = mean + list[i];
            }

            return mean / list.Count;
        }

        /// <summary>
        /// Sample variance: squared deviations from the mean, divided by count minus one. Example:
        /// [2, 4, 6] has mean 4 and squared deviations 4 + 0 + 4 = 8, and 8 / 2 gives 4.
        /// </summary>
        internal static double Variance(List<double> list)
        {
            double mean = OracleSQLPlusHelper.Mean(list);
            double variance = 0.0;
            for (int i = 0; i < list.Count; i++)
            {
                variance = variance + (list[i] - mean) * (list[i] - mean);
            }

            // With one item the divisor stays 1 instead of 0, so a single value gives a variance
            // of 0.
            int n = list.Count - 1;
            if (list.Count <= 1)
            {
                n = list.Count;
            }

            return variance / n;
        }

        /// <summary>
        /// Computed entirely in float, so precision is lower than in the double overload;
        /// StDeviation widens the result to double afterwards.
        /// </summary>
        internal static float Variance(List<float> list)
        {
            float mean = OracleSQLPlusHelper.Mean(list);
            float variance = 0.0f;
            for (int i = 0; i < list.Count; i++)
            {
                variance = variance + (list[i] - mean) * (list[i] - mean);
            }

            int n = list.Count - 1;
            if (list.Count <= 1)
            {
                n = list.Count;
            }

            return variance / n;
        }

        internal static double Variance(List<long> list)
        {
            double mean = OracleSQLPlusHelper.Mean(list);
            double variance = 0.0;
            for (int i = 0; i < list.Count; i++)
            {
                variance = variance + (list[i] - mean) * (list[i] - mean);
            }

            int n = list.Count - 1;
            if (list.Count <= 1)
            {
                n = list.Count;
            }

            return variance / n;
        }

        internal static decimal Variance(List<decimal> list)
        {
            decimal mean = OracleSQLPlusHelper.Mean(list);
            decimal variance = 0.0m;
            for (int i = 0; i < list.Count; i++)
            {
                variance = variance + (list[i] - mean) * (list[i] - mean);
            }

            int n = list.Count - 1;
            if (list.Count <= 1)
            {
                n = list.Count;
            }

            return variance / n;
        }

        /// <summary>
        /// Square root of the sample variance; for [2, 4, 6] that is the square root of 4, which is
        /// 2.
        /// </summary>
        internal static double StDeviation(List<double> list)
        {
            return Math.Sqrt(OracleSQLPlusHelper.Variance(list));
        }

        internal static double StDeviation(List<long> list)
        {
            return Math.Sqrt(OracleSQLPlusHelper.Variance(list));
        }

        internal static double StDeviation(List<float> list)
        {
            return Math.Sqrt(OracleSQLPlusHelper.Variance(list));
        }

        /// <summary>
        /// The decimal variance is converted to double because Math.Sqrt has no decimal overload.
        /// </summary>
        internal static double StDeviation(List<decimal> list)
        {
            return Math.Sqrt(Convert.ToDouble(OracleSQLPlusHelper.Variance(list)));
        }

        /// <summary>
        /// Allows only Unicode letters, digits and the characters @, $, # and _; the first other
        /// character throws ILLEGAL_VARIABLE_NAME. Example: "my-var" fails on "-". An empty name
        /// passes.
        /// </summary>
        internal static void ValidateVariableName(string name)
        {
            const string ALLOWED = "@$#_";
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && !ALLOWED.Contains(c))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ILLEGAL_VARIABLE_NAME, name);
                }
            }
        }

        /// <summary>
        /// Splits on NEW_LINE, SLASH_N and the platform newline. At each position the first
        /// separator in this list that matches is used, so their order matters when one contains
        /// another. Null input returns one empty string, never null.
        /// </summary>
        internal static string[] SplitTextOnNewLine(string textToSplit, bool removeAllEmptyEntries, bool removeLastEmptyEntry)
        {
            if (textToSplit != null)
            {
                string[] splitedData = textToSplit.Split(new string[] { OracleSQLPlusConstants.NEW_LINE, OracleSQLPlusConstants.SLASH_N, Environment.NewLine },
                                          removeAllEmptyEntries == true ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);

                // When empty entries are kept, one trailing empty entry is dropped, but only when
                // there is more than one entry. So "a\nb\n" gives two lines, while "" stays a
                // single empty line.
                if (!removeAllEmptyEntries && removeLastEmptyEntry && string.IsNullOrEmpty(splitedData[splitedData.Length - 1]) && splitedData.Length > 1)
                {
                    var destData = new string[splitedData.Length - 1];

                    Array.Copy(splitedData, destData, splitedData.Length - 1);

                    splitedData = destData;
                }

                return splitedData;
            }
            else
            {
                return new string[] { string.Empty };
            }
        }

        /// <summary>
        /// Always appends CR LF, whatever Environment.NewLine is on the current platform.
        /// </summary>
        internal static string AppendNewLineToTheEndofString(string text)
        {
            return string.Format("{0}\r\n", text);
        }

        /// <summary>
        /// Puts the platform newline between lines, but the optional final line break is always CR
        /// LF, from AppendNewLineToTheEndofString.
        /// </summary>
        internal static string JoinTheLinesUsingNewLine(IEnumerable<string> textLines, bool addNewLineInEnd = true)
        {
            var joinTheLinesUsingNewLine = string.Join(Environment.NewLine, textLines);
            if (addNewLineInEnd)
            {
                joinTheLinesUsingNewLine = OracleSQLPlusHelper.AppendNewLineToTheEndofString(joinTheLinesUsingNewLine);
            }

            return joinTheLinesUsingNewLine;
        }

        /// <summary>
        /// Drops leading words that are listed in PREFIXES_OBJECT_TYPES and rejoins the rest with
        /// single spaces. Text that does not start with such a word comes back exactly as given. If
        /// every word is a prefix, the result is an empty string.
        /// </summary>
        internal static string RemovePublicFromStartofString(string text)
        {
            StringBuilder builder = new StringBuilder(2);
            var components = text.Split(new String[] { OracleSQLPlusConstants.NEW_LINE, OracleSQLPlusConstants.SPACE.ToString(), OracleSQLPlusConstants.SLASH_N, "\t" }, StringSplitOptions.RemoveEmptyEntries);
            if (components.Length > 0)
            {
                var index = 0;
                for (; index < components.Length; ++index)
                {
                    // Array.BinarySearch only gives correct answers if PREFIXES_OBJECT_TYPES is
                    // sorted under the default string comparer. Words are uppercased with the
                    // current culture before the lookup.
                    if (Array.BinarySearch(OracleSQLPlusConstants.PREFIXES_OBJECT_TYPES, components[index].ToUpper()) < 0)
                        break;
                }

                // When at least one prefix was skipped, the result is rebuilt from words, so the
                // original spacing and line breaks are replaced by single spaces.
                if (index > 0)
                {
                    while (index < components.Length)
                        builder.Append(components[index++]).Append(" ");

                    return builder.ToString().Trim();
                }
            }
            return text;
        }

        /// <summary>
        /// Returns the text after the first occurrence of the character, wherever it is. Example
        /// with ':': ":b1" gives "b1", and "a:b" gives "b". If the character is missing or is the
        /// last character, the input is returned unchanged.
        /// </summary>
        internal static string RemoveCharacterFromBeginingIfPresent(char character, string bindVariableName)
        {
            string bNameWithOutColon = bindVariableName;
            if (!string.IsNullOrEmpty(bindVariableName))
            {
                var colonIndex = bindVariableName.IndexOf(character);
                if ((colonIndex != -1) && (colonIndex + 1 < bindVariableName.Length))
                {
                    bNameWithOutColon = bindVariableName.Substring(colonIndex + 1);
                }
            }
            return bNameWithOutColon;
        }

        /// <summary>
        /// Builds the text shown to the user and an editor diagnostic for a failed command,
        /// choosing the format by exception kind. Database errors get the detailed caret view from
        /// GenerateErrorMessageForDatabaseErrors; other kinds use the exception message.
        /// </summary>
        internal static (string message, Diagnostic diagnostic) GetErrorMessage(OracleSQLPlusExceptionType exceptionType, OracleSQLPlusISQLCommand command, Exception ex, OracleSQLPlusSession session)
        {
            string errorMessage = string.Empty;
            Diagnostic diagnostic = null;
            switch (exceptionType)
            {
                case OracleSQLPlusExceptionType.NONE:
                case OracleSQLPlusExceptionType.SQLPLUS:
                case OracleSQLPlusExceptionType.UNSUPPORTED:
                    {
                        string onLineNo = string.Empty;

                        if (command != null)
                        {
                            // The "error on line" prefix uses the command's absolute start line.
                            // Without a command, the message starts with an empty line.
                            onLineNo = string.Format(OracleSQLPlusConstants.ErrorOnLineNo, command.AbsoluteStartLine);
                        }
                        errorMessage = onLineNo + Environment.NewLine + ex.Message;
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            // Trailing whitespace is trimmed and one platform newline is added
                            // back, so the message ends with exactly one line break.
                            errorMessage = errorMessage.TrimEnd();
                            if (errorMessage[errorMessage.Length - 1] != '\n')
                            {
                                errorMessage = errorMessage + Environment.NewLine;
                            }
                        }
                        bool ignoreDiagnosticMessage = false;

                        // A NOT_CONNECTED error produces the message but no diagnostic, so no
                        // editor marker is placed for it.
                        if (exceptionType == OracleSQLPlusExceptionType.SQLPLUS)
                        {
                            OracleSQLPlusException exception = ex as OracleSQLPlusException;
                            if (exception != null)
                            {
                                if (exception.ErrorCode == OracleSQLPlusErrorCode.NOT_CONNECTED)
                                {
                                    ignoreDiagnosticMessage = true;
                                }
                            }
                        }
                        if (!ignoreDiagnosticMessage)
                        {
                            diagnostic = GetDiagnostic(command, errorMessage);
                        }
                        break;
                    }
                // Database errors are positioned using the provider's error offset inside the
                // statement text.
                case OracleSQLPlusExceptionType.SQL:
                    {
                        var message = GenerateErrorMessageForDatabaseErrors(ex, command, session);
                        errorMessage = message.Message;
                        diagnostic = message.Diagnostic;
                        break;
                    }
                // These kinds use the bare exception message, with a diagnostic at the command's
                // start when a command is given.
                case OracleSQLPlusExceptionType.OSERRORS:
                case OracleSQLPlusExceptionType.UNKOWN:
                    {
                        errorMessage = ex.Message;
                        diagnostic = GetDiagnostic(command, errorMessage);
                        break;
                    }
            }

            return (errorMessage, diagnostic);
        }

        /// <summary>
        /// Returns null without a command. Otherwise it returns an error diagnostic at a single
        /// zero-based position, with start and end the same.
        /// </summary>
        internal static Diagnostic GetDiagnostic(OracleSQLPlusISQLCommand command, string errorMessage, int lineOffset = -1, int columnOffset = -1)
        {
            Diagnostic diagnostic = null;
            if (command != null)
            {
                diagnostic = new Diagnostic();
                diagnostic.Code = null;
                diagnostic.Message = errorMessage;
                // AbsoluteStartLine is one-based, so subtracting 1 gives a zero-based line.
                var startline = command.AbsoluteStartLine - 1;
                // Offsets of 1 or less leave the line unchanged. Otherwise the offset is counted
                // from the command's first line. Example: AbsoluteStartLine 10 with lineOffset 3
                // gives 9 + 3 - 1 = 11.
                if (lineOffset > 1)
                {
                    startline = (startline + lineOffset) - 1;
                }
                startline = (startline < 0) ? 0 : startline;

                int characterCol = 0;
                // A one-based columnOffset is turned zero-based. Without it, AbsoluteStartColumn
                // is used as it is, with negative values raised to 0.
                if (columnOffset != -1)
                {
                    characterCol = (columnOffset - 1);
                }
                else
                {
                    characterCol = ((command.AbsoluteStartColumn > 0) ? command.AbsoluteStartColumn : 0);
                }

                characterCol = characterCol < 0 ? 0 : characterCol;
                TextPositionStartAtZero startPosition = new TextPositionStartAtZero(startline, characterCol);
                diagnostic.Range = new TextRangeStartAtZero(startPosition, startPosition);
                diagnostic.RelatedInformation = null;
                diagnostic.Source = "Oracle-SQL and PLSQL";
                diagnostic.Severity = DiagnosticSeverity.Error;
            }
            return diagnostic;
        }

        /// <summary>
        /// Finds which lexer token the database error offset falls in. It prints that token's line
        /// with a "*" marker line beneath it, then an "error on line" line, then the database
        /// message. It also returns a diagnostic at that position.
        /// </summary>
        private static (string Message, Diagnostic Diagnostic) GenerateErrorMessageForDatabaseErrors(Exception ex, OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            OracleSQLPlusISQLCommand bufferedCommand = command;
            if (command != null && session != null)
            {
                // "/" and RUN re-run the session's buffered command, so the error offset refers to
                // that command's text, not to the "/" itself.
                if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_SLASH || command.StmtSubType == OracleSQLPlusStmtSubType.G_S_RUN)
                {
                    bufferedCommand = session.BufferedCommand;
                }
            }

            // Without any statement to point into, only the raw message is returned, with no
            // diagnostic.
            if (bufferedCommand == null)
            {
                return (ex.Message, null);
            }

            int line = 0, column = 0;
            string bufferedCmdToken = bufferedCommand.ModifiedSQL;
            string actualBufferedCmdToken = string.Empty;
            int dbErrorOffset = session.Provider.GetErrorOffset(ex);
            if (dbErrorOffset >= 0)
            {
                LexerToken resultLexerToken = null;
                List<LexerToken> lexerTokenList = LexerToken.parse(bufferedCmdToken, true);
                foreach (LexerToken token in lexerTokenList)
                {
                    // Token ranges are half-open: a token covers offsets from begin up to but not
                    // including end.
                    if ((dbErrorOffset >= token.begin) && (dbErrorOffset < token.end))
                    {
                        resultLexerToken = token;
                        break;
                    }
                }

                if (resultLexerToken != null)
                {
                    List<string> actmsgs = new List<string>();
                    List<string> msgs = new List<string>();
                    // Gathers every token on the same line as the offending one, in lexer order,
                    // to rebuild that line.
                    foreach (LexerToken token in lexerTokenList)
                    {
                        if (token.line == resultLexerToken.line)
                        {
                            if (token == resultLexerToken)
                            {
                                actmsgs.Add(token.content);
                                // The marker for the offending token is "*" followed by spaces,
                                // and every other token becomes spaces of its own length. Example:
                                // for the tokens "select", " " and "x" with the error in "x", the
                                // marker line is six spaces, one space and "*".
                                string indentString = "*" + new string(' ', token.content.Length - 1);
                                msgs.Add(indentString);
                            }
                            else
                            {
                                actmsgs.Add(token.content);
                                string indentString = new string(' ', token.content.Length);
                                msgs.Add(indentString);
                            }
                        }
                    }
                    actualBufferedCmdToken = actualBufferedCmdToken + string.Join("", actmsgs) + OracleSQLPlusConstants.NEW_LINE;
                    actualBufferedCmdToken = actualBufferedCmdToken + string.Join("", msgs) + OracleSQLPlusConstants.NEW_LINE;
                }

                // When no token holds the offset, the first token's position is used, and -1 when
                // the statement produced no tokens.
                line = resultLexerToken != null ? resultLexerToken.line : ((lexerTokenList.Count > 0) ? lexerTokenList[0].line : -1);
                column = resultLexerToken != null ? resultLexerToken.linePos : ((lexerTokenList.Count > 0) ? lexerTokenList[0].linePos : -1);

                if (line == 0 && column != -1)
                {
                    column = column + bufferedCommand.AbsoluteStartColumn;
                }

                if (line != -1)
                {
                    line = line + bufferedCommand.AbsoluteStartLine;
                    actualBufferedCmdToken = actualBufferedCmdToken + string.Format(OracleSQLPlusConstants.ErrorOnLineNo, line) + OracleSQLPlusConstants.NEW_LINE;
                }

                actualBufferedCmdToken = actualBufferedCmdToken + ex.Message;
            }
            else
            {
                actualBufferedCmdToken = ex.Message;
            }

            Diagnostic diagnostic = new Diagnostic();
            diagnostic.Code = session.Provider.GetDbProviderExceptionNumber(ex);
            diagnostic.Message = actualBufferedCmdToken;
            line--;
            line = line < 0 ? 0 : line;
            column = column < 0 ? 0 : column;
            TextPositionStartAtZero startPosition = new TextPositionStartAtZero(line, column);
            diagnostic.Range = new TextRangeStartAtZero(startPosition, startPosition);
            diagnostic.RelatedInformation = null;
            diagnostic.Source = "Oracle-SQL and PLSQL";
            diagnostic.Severity = DiagnosticSeverity.Error;

            return (actualBufferedCmdToken, diagnostic);
        }
        #endregion
    }
}
