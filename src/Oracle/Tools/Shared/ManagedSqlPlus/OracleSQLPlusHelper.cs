using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.Common;
using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.ManagedSqlPlus
{
    #region helper
    /// <summary>
    /// Used by oracle sqlplus infrastructure
    /// </summary>
    internal class Token
    {
        public string Value { get; set; }
        public int Start { get; set; }
        public int End { get; set; }
        /// <summary>
        /// Displays the token
        /// </summary>
        /// <returns>Token as string</returns>
        public override string ToString()
        {
            return Value;
        }
    }

    /// <summary>
    /// Helper methods for oracle sql plus commands
    /// </summary>
    public class OracleSQLPlusHelper
    {
        #region system variables
        /// <summary>
        /// Compile body syntax parsing
        /// </summary>
        internal const string compileBodyParsingRegex = @"(?<compiling>(compile)) \s*(debug)?\s*(?<compileUnit>((PACKAGE)|(SPECIFICATION)|(BODY)))?";
        /// <summary>
        /// Regex to parse body of compile syntax
        /// </summary>
        static Regex compileBodyParsing = new Regex(compileBodyParsingRegex, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase |
                                                                            RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.Singleline);
        #endregion

        #region public methods
        //Added for removing comments
		public static Regex commentRegex = new Regex(COMMENT_REGEX, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase |
																	RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.Singleline);
        /// <summary>
        /// Because this is const, the commentRegex initializer above can use it. A static readonly
        /// string here would still be null at that point, since static fields initialize in text
        /// order.
        /// </summary>
        private const string COMMENT_REGEX = @"(?<comments>((--[^\n\r]*)|(\/\*[^\*\/]*\*\/)))";

		/// <summary>
		/// \s already includes \r and \n, so this matches any run of two or more whitespace
		/// characters. A single space or line break is left alone.
		/// </summary>
		public static Regex mutipleNewLine = new Regex(@"(?<mutiplebreaks>((\n)|(\n\r)|(\s)){2,})", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase |
                                                                                        RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);

        /// <summary>
        /// Gets set command arguments message based on ON|OFF
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="isOn">is on?</param>
        /// <param name="character">Character to print</param>
        /// <returns>Command arguments</returns>
        public static string GetSetCharCommandShowMessage(string command, bool isOn, string character)
        {
            string ret = string.Empty;

            // The ON form lower-cases the command; the OFF form keeps the command as passed.
            if (isOn)
                ret = GetShowCommandHexFormatMessage(command, character);
            else
                ret = string.Format("{0} {1}", command, OracleSQLPlusConstants.OFF);
            return ret;
        }

        /// <summary>
        /// Gets command show arguments when quotes character
        /// </summary>
        /// <param name="command">command name</param>
        /// <param name="character">charcter</param>
        /// <returns>Command arguments</returns>
        internal static string GetShowCommandHexFormatMessage(string command, string character)
        {
            // Only the first character is shown in hex, as its UTF-16 code: ("ESCAPE", "\\") gives
            // "escape \"\\\" (hex 5c)". An empty character string throws IndexOutOfRangeException.
            return string.Format("{0} \"{1}\" (hex {2})", command.ToLowerInvariant(), character, Convert.ToInt32(character[0]).ToString("X").ToLowerInvariant());
        }

        /// <summary>
        /// Splits a given string by given number
        /// </summary>
        /// <param name="value">A value of string to set</param>
        /// <returns>List of string</returns>
        internal static List<string> SplitValue(string value, int MAX_COLUMN_WIDTH)
        {
            List<string> collection = new List<string>();

            // Get the number of partitions required for value based on MAX_COLUMN_WIDTH
            for (int i = 0; i < value.Length; i += MAX_COLUMN_WIDTH)
            {
                if (i + MAX_COLUMN_WIDTH < value.Count())
                    collection.Add(value.Substring(i, MAX_COLUMN_WIDTH));
                else
                    collection.Add(value.Substring(i));
            }

            return collection;
        }

        /// <summary>
        /// The main is to remove  comments which sqlplus ignores while parsing
        /// </summary>
        /// <param name="commandText">Command text</param>
        /// <returns>Given commandtext with comments removed</returns>
        internal static string RemoveComments(string commandText)
        {
            string result = commentRegex.Replace(commandText, OracleSQLPlusConstants.SPACE.ToString());
            // Runs of whitespace, line breaks included, shrink to one space, so a multi-line
            // statement comes back on one line. Example: "a \r\n b" gives "a b".
            result = mutipleNewLine.Replace(result, OracleSQLPlusConstants.SPACE.ToString());
            return result;
        }

        /// <summary>
        /// Replaces the / with new line.
        /// The main use of this is in show error command which is parsed as set error context.
        /// </summary>
        /// <param name="content">error commandtext</param>
        /// <returns>Error command text in right format</returns>
        internal static string ReplaceNewLine(string content)
        {
            // Rejoining with NEW_LINE turns each SLASH_N separator into NEW_LINE; NEW_LINE
            // separators stay as they were.
            string[] strContentInSingeLines = content.Split(new string[] { OracleSQLPlusConstants.SLASH_N, OracleSQLPlusConstants.NEW_LINE }, StringSplitOptions.None);
            return string.Join(OracleSQLPlusConstants.NEW_LINE, strContentInSingeLines);
        }

        internal static string RemoveContinuationChar(string data)
        {
            string ret = null;

            // Null or empty input returns null, not an empty string.
            if (!string.IsNullOrEmpty(data))
            {
                // Removing && Replacing in following sequence:

                // Replace 1: "-" + System.Environment.NewLine with Space
                ret = data.Replace(OracleSQLPlusConstants.CONTINUATION_CHAR + System.Environment.NewLine, OracleSQLPlusConstants.SPACE.ToString());

                // Replace 2: "-" + "\n" with Space
                ret = ret.Replace(OracleSQLPlusConstants.CONTINUATION_CHAR + OracleSQLPlusConstants.SLASH_N, OracleSQLPlusConstants.SPACE.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Converts the data as numeric based on data type by default it is null.
        /// </summary>
        /// <param name="dataType">Data type of bind variable</param>
        /// <param name="data">data</param>
        /// <returns>object as numeric or null</returns>
        internal static object ConvertToNumeric(DbProvider dbProvider, object dataType, string data)
        {
            object ret = null;

            string providerDbTypeName = dbProvider.GetProviderDbTypeName(dataType);

            // The provider type name is upper-cased, so the DBTYPE_ constants must be upper case
            // to match. Unparseable or out-of-range data yields a zero of that type, not null;
            // null comes only from an unlisted type. TryParse uses the current culture, so the
            // decimal separator depends on it.
            switch (providerDbTypeName.ToUpperInvariant())
            {
                case OracleSQLPlusConstants.DBTYPE_DECIMAL:
                    decimal decVal = 0;
                    decimal.TryParse(data, out decVal);
                    ret = decVal;
                    break;
                case OracleSQLPlusConstants.DBTYPE_DOUBLE:
                case OracleSQLPlusConstants.DBTYPE_BINARYDOUBLE:
                    double doubleVal = 0;
                    double.TryParse(data, out doubleVal);
                    ret = doubleVal;
                    break;
                case OracleSQLPlusConstants.DBTYPE_INT16:
                    short sInt = 0;
                    Int16.TryParse(data, out sInt);
                    ret = sInt;
                    break;
                case OracleSQLPlusConstants.DBTYPE_INT32:
                    int intVal = 0;
                    Int32.TryParse(data, out intVal);
                    ret = intVal;
                    break;
                case OracleSQLPlusConstants.DBTYPE_INT64:
                    long longVal = 0;
                    Int64.TryParse(data, out longVal);
                    ret = longVal;
                    break;
                case OracleSQLPlusConstants.DBTYPE_BINARYFLOAT:
                    float floatVal = 0;
                    float.TryParse(data, out floatVal);
                    ret = floatVal;
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Removes the quotes around identifier name
        /// </summary>
        /// <param name="identifierValue">identifier name</param>
        /// <returns>Identifier as string</returns>
        internal static string TrimIdentifier(string identifierValue)
        {
            // Null or empty input is returned as is. A doubled quote inside collapses to one:
            // "'it''s'" gives "it's". Unquoted input is trimmed but keeps its case.
            if (!string.IsNullOrEmpty(identifierValue))
            {
                identifierValue = identifierValue.Trim();
                //remove enclosing quotes
                if (identifierValue[0] == '\'')
                {
                    identifierValue = removeenclosingquotes(identifierValue, '\'');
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

        private static string HandleDoubleOccurenceOfQuote(string identifierValue, char quotes)
        {
            identifierValue = identifierValue.Replace(quotes.ToString() + quotes.ToString(), quotes.ToString());
            return identifierValue;
        }

        private static string removeenclosingquotes(string identifierValue, char chracter)
        {
            //select the index of the starting and the ending...
            int startingindex = identifierValue.IndexOf(chracter) + 1;
            int lastindex = identifierValue.LastIndexOf(chracter) - 1;
            int length = lastindex - startingindex + 1;

            identifierValue = length < 0 ? identifierValue.Substring(startingindex) : identifierValue.Substring(startingindex, length);
            return identifierValue;
        }

        /// <summary>
        /// Gets connection string property
        /// </summary>
        /// <param name="key">Property key</param>
        /// <param name="connectionstring">Connection String</param>
        /// <returns>connection string parameter</returns>
        internal static string GetPropertyFromConnectionString(string key, string connectionstring)
        {
            string value = string.Empty;
            // Keys match case-insensitively after trimming, and the last matching entry wins. A
            // missing key gives an empty string.
            string[] parts = connectionstring.Split(new char[] { ";"[0] });
            foreach (string part in parts)
            {
                string[] tup = part.Split(new char[] { "="[0] });
                if (key.Trim().Equals(tup[0].Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    value = tup[1].Trim();
                }
            }
            return value;
        }

        /// <summary>
        /// Generates regex for given syntax
        /// </summary>
        /// <param name="syntax"></param>
        /// <returns></returns>
        private static string GenerateShortCutRegexCore(string syntax)
        {
            string regex = string.Empty;

            syntax = syntax.Trim();
            // Only parts[0] and parts[1] are used, so a syntax word may hold one bracketed
            // optional tail, at its end.
            string[] parts = syntax.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);

            regex = parts[0];

            if (parts.Length > 1)
            {
                string tempSlabRegex = string.Empty;

                // For "DESC[RIBE]" the parts are "DESC" and "RIBE", giving
                // DESC((RIBE)|(RIB)|(RI)|(R))?. The longest tail is tried first, so the first
                // match takes the whole typed word. IsMatch accepts only a match spanning the full
                // text, and would reject "DESCRIBE" if (R) were tried first.
                for (int index = 0; index <= parts[1].Length - 1; index++)
                {
                    string currRegex = parts[1].Substring(0, parts[1].Length - index);
                    string slabRegex = @"(" + currRegex + @")";

                    if (index != parts[1].Length - 1)
                        slabRegex += @"|"; // this is not last laabl hence add oring
                    tempSlabRegex += slabRegex;
                }

                tempSlabRegex = @"(" + tempSlabRegex + @")?"; // This is not present, however could appear zero or exactly one time

                regex += tempSlabRegex;
            }

            return regex;
        }

        internal static string GenerateShortCutRegex(string syntax)
        {
            string regex;

            regex = GenraterateRegexForMultiWordSyntax(syntax);

            return regex;
        }

        internal static string GenraterateRegexForMultiWordSyntax(string syntax)
        {
            string regex = string.Empty;
            string[] parts = syntax.Split(new Char[] { OracleSQLPlusConstants.SPACE, '\t' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < parts.Length; i++)
            {
                if (i < parts.Length - 1)
                    regex += GenerateShortCutRegexCore(parts[i]) + @"\s+"; // for [a-z]+ [a-z]+ nice!
                else
                    regex +=  GenerateShortCutRegexCore(parts[i]);
            }

            return regex;
        }

        /// <summary>
        /// Checks whether a string matches a particular regular expression.
        /// </summary>
        /// <param name="pattern">Regex pattern</param>
        /// <param name="text">Text</param>
        /// <returns>true if the entire string matches the regular expression else false</returns>
        internal static bool IsMatch(string pattern, string text)
        {
            Regex regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase |
                                                                    RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.Singleline);
            Match m = regex.Match(text);

            if (null != m && m.Success)
            {
                // return true only if whole text also matches with the pattern
                if (m.Length == text.Length)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns a boolean value indicating if string can be fit in one console line including prompt.
        /// </summary>
        /// <param name="lineSize">lineSize</param>
        /// <param name="recordContent">recordContent</param>
        /// <returns></returns>
        internal static bool IsMultiLine(int lineSize, string recordContent)
        {
            // The length check uses the text as given, before any trailing '\n' is removed.
            bool ret = recordContent.Length > lineSize;

            int lastindex = recordContent.LastIndexOfAny(new char[] { '\n' });
            if (lastindex != -1 && lastindex == recordContent.Length - 1)
                recordContent = recordContent.Substring(0, lastindex - 1);
            ret = ret || (SplitTextOnNewLine(recordContent, false, true).Count() > 1) ? true : false;
            return ret;
        }

        /// <summary>
        /// Sets connection string property
        /// </summary>
        /// <param name="connectionString">Connection String</param>
        /// <param name="key">Property key</param>
        /// <param name="value">Property value</param>
        /// <returns>connection string parameter</returns>
        internal static string SetConnectionstringProperty(string connectionString, string key, string value)
        {
            string finalConnectionString = string.Empty;
            // Empty entries are dropped, and every entry is written back followed by SEMI_COLON. A
            // key that is not present is not added. Keys are compared case-insensitively but
            // untrimmed, so " Password" does not match "password". Example: "User Id=a;Password=b"
            // with key "password" and value "c" gives "User Id=a;Password=c;".
            string[] options = connectionString.Split(new string[] { OracleSQLPlusConstants.SEMI_COLON }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string option in options)
            {
                string[] parts = option.Split(new string[] { OracleSQLPlusConstants.EQUAL_TO }, StringSplitOptions.RemoveEmptyEntries);

                if (parts[0].Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    // Replace connection string value for given key
                    parts[1] = value;
                    finalConnectionString += (parts[0] + OracleSQLPlusConstants.EQUAL_TO + value + OracleSQLPlusConstants.SEMI_COLON );
                }
                else
                {
                    finalConnectionString += (option + OracleSQLPlusConstants.SEMI_COLON);
                }
            }
            return finalConnectionString;
        }

        /// <summary>
        /// Removes given property from connection string
        /// </summary>
        /// <param name="connectionString">Connection String</param>
        /// <param name="key">Property key</param>
        /// <returns>connection string parameter</returns>
        internal static string RemoveConnectionStringProperty(string connectionString, string key)
        {
            string finalConnectionString = string.Empty;
            // Removing the only entry returns an empty string. Surviving entries each gain a
            // trailing SEMI_COLON.
            string[] options = connectionString.Split(new string[] { OracleSQLPlusConstants.SEMI_COLON }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string option in options)
            {
                string[] parts = option.Split(new string[] { OracleSQLPlusConstants.EQUAL_TO }, StringSplitOptions.RemoveEmptyEntries);

                if (!parts[0].Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    // Do not exclude this and add part into connection string
                    finalConnectionString += (option + OracleSQLPlusConstants.SEMI_COLON);
                }
            }
            return finalConnectionString;
        }

        /// <summary>
        /// removes ending ; from sql query and do not remove ; while while highlighting connect string, while executing connecting string hence * is mandatory.
        /// </summary>
        /// <param name="query">SQL query</param>
        /// <returns>Given SQL query removing string</returns>
        internal static string RemoveSemiColon(string query)
        {
            if (!string.IsNullOrEmpty(query))
                query = query.Trim().TrimEnd(new char[] { ';' });
            return query;
        }

        /// <summary>
        /// Gets the given string to process with respect to isatty schema name
        /// and object name.00 in case of quoted it retion as are in
        /// case of non quoted it returns everything in upper case
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        internal static string ProcessCharacterCase(string content)
        {
            string processedContent = content;
            if (!string.IsNullOrEmpty(content))
            {
                processedContent = content.Trim();
                // Only a leading double quote keeps the case, and the quotes stay in place.
                // Single-quoted and unquoted text is upper-cased, matching Oracle's folding of
                // unquoted identifiers.
                if (!processedContent.StartsWith(OracleSQLPlusConstants.DOUBLE_QOUTE))
                {
                    processedContent = processedContent.ToUpperInvariant();
                }
            }
            return processedContent;
        }

        /// <summary>
        /// Trim quotatoin from start in the end of string
        /// </summary>
        /// <param name="content">A string need to be trim</param>
        /// <returns>Quotation trimmed string</returns>
        internal static string TrimQuotationFromStart(string content)
        {
            if (null != content)
            {
                // Any mix of quotes, spaces and tabs is stripped, from the start only: " '\"abc\""
                // gives "abc\"".
                content = content.TrimStart(new char[] { '"', '\'', OracleSQLPlusConstants.SPACE, '\t' });
            }

            return content;
        }

        static internal string ToTitleCase(string content)
        {
            if (null != content)
            {
                // TextInfo.ToTitleCase leaves words that are entirely upper case unchanged: "BODY"
                // stays "BODY", while "body" becomes "Body".
                content = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(content);
            }

            return content;
        }


        /// <summary>
        /// Tables exists or not
        /// </summary>
        /// <param name="dbConnection">database connection</param>
        /// <param name="schemaName">which schema needs to be used</param>
        /// <param name="TableName">table name</param>
        /// <returns>True; if exists; otherwise false;</returns>
        internal static bool TableExists(DbConnection dbConnection, string schemaName, string TableName)
        {
            bool tableExists = false;

            // With no schema given, the USER ID entry of the connection string is the owner. It
            // then goes through the same case and quote handling as the table name.
            if (string.IsNullOrEmpty(schemaName))
                schemaName = GetPropertyFromConnectionString("USER ID", dbConnection.ConnectionString);

            string tableExistQuery = @" SELECT
                                 count(*)
                                 FROM
                                 ALL_TABLES
                                 WHERE
                                  OWNER = :owner  and TABLE_NAME = :tableName";

            DbCommand command = dbConnection.CreateCommand();
            command.CommandText = tableExistQuery;

            DbParameter ownerParameter = command.CreateParameter();
            ownerParameter.ParameterName = "owner";
            // Unquoted names are upper-cased and quoted ones lose their quotes but keep their
            // case: "hr" gives "HR", "\"Hr\"" gives "Hr".
            ownerParameter.Value = RemoveQuotesFromStringIfQuoted(ProcessCharacterCase(schemaName));
            command.Parameters.Add(ownerParameter);

            DbParameter tableParameter = command.CreateParameter();
            tableParameter.ParameterName = "tableName";
            tableParameter.Value = RemoveQuotesFromStringIfQuoted(ProcessCharacterCase(TableName));
            command.Parameters.Add(tableParameter);

            // The unboxing cast requires the provider to return COUNT(*) as decimal; any other
            // numeric type throws InvalidCastException.
            decimal result = (decimal)command.ExecuteScalar();

            if (result > 0)
            {
                tableExists = true;
            }

            return tableExists;
        }


        /// <summary>
        /// Checks whether a given exception is a SQL exception. 
        /// </summary>
        /// <param name="ex">Exception need to be checked</param>
        /// <returns>True; if it is; otherwise false</returns>
        internal static bool IsSQLError(Exception ex)
        {
            string msg = ex.Message.Trim();

            // Types are compared by full name, so only those exact types count; a derived
            // exception type gives false.
            return ex.GetType().FullName.Equals("Oracle.ManagedDataAccess.Client.OracleException", StringComparison.OrdinalIgnoreCase) ||
                    ex.GetType().FullName.Equals("Oracle.DataAccess.Client.OracleException", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Is ON OFF COMMAND valid
        /// </summary>
        /// <param name="commandArguments">Arguments to validate</param>
        /// <returns>True is set} valid; otherwise false</returns>
        internal static bool? ValidateOnOffCOMMAND(string commandArguments)
        {
            bool? isON = null;

            // Returns null when the argument is neither ON nor OFF. Surrounding whitespace and
            // case are ignored.
            if (string.Equals(commandArguments.Trim(), OracleSQLPlusConstants.ON, StringComparison.OrdinalIgnoreCase))
                isON = true;
            else if (string.Equals(commandArguments.Trim(), OracleSQLPlusConstants.OFF, StringComparison.OrdinalIgnoreCase))
                isON = false;

            return isON;
        }

        internal static bool IsQuoted(string argument)
        {
            argument = argument.Trim();

            // Only the leading character is checked, so "'abc" counts as quoted. A null argument
            // throws.
            if (argument.StartsWith(OracleSQLPlusConstants.DOUBLE_QOUTE, StringComparison.OrdinalIgnoreCase)
                || argument.StartsWith(OracleSQLPlusConstants.SINGLE_QOUTE, StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Gets the current cmd arguments show message with qouted string
        /// </summary>
        /// <param name="name">name of cmd</param>
        /// <param name="value">clientidentifier</param>
        /// <returns>Qouted command mesasge</returns>
        internal static string GetSingleArgumentQuotedMessage(string name, string value)
        {
            return string.Format("{0} \"{1}\"", name.ToLowerInvariant(), value);
        }

        /// <summary>
        /// Gets the current cmd arguments show message without qouted string
        /// </summary>
        /// <param name="name">name of cmd</param>
        /// <param name="value">clientidentifier</param>
        /// <returns>Command mesasge</returns>
        internal static string GetSingleArgumentNotQuotedMessage(string name, object value)
        {
            return string.Format("{0} {1}", name.ToLowerInvariant(), value);
        }

        /// <summary>
        /// Gets ending index of argument not to go beyond violation
        /// </summary>
        /// <param name="commandArguments">Command Arguments</param>
        /// <returns>end index of Argument</returns>
        internal static int EndIndexOfArgument(string commandArguments)
        {
            int endIndex = commandArguments.Length;

            // With no separator the whole length is returned; otherwise the index of the first
            // separator.
            int endCurrent = commandArguments.IndexOfAny(OracleSQLPlusConstants.SEPRATOR_CHARS);
            if (endCurrent != -1)
            {
                endIndex = endCurrent;
            }
            return endIndex;
        }

        /// <summary>
        /// Checks whether a string is a number or not.
        /// </summary>
        /// <param name="text">Text</param>
        /// <returns>true if the string is a number else false</returns>
        internal static bool IsNumber(string text)
        {
            int dummyOut = 0;
            // Only Int32 values qualify: "1.5", an empty string or a value beyond the Int32 range
            // gives false. A sign and surrounding whitespace are accepted.
            return Int32.TryParse(text, out dummyOut);
        }

        /// <summary>
        /// Gets SET cmd for a given arguments
        /// </summary>
        /// <param name="name">Command name</param>
        /// <returns>SET command Name</returns>
        internal static string GetSetCommandName(string name)
        {
            return string.Concat(OracleSQLPlusConstants.SETCMD, OracleSQLPlusConstants.SPACE.ToString(), name);
        }

        /// <summary>
        /// Processes a given string removing enclosing quote (") or (').
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string RemoveQuotesFromStringIfQuoted(string name)
        {
            string processedName = null;

            int length = name.Length;
            // Quotes are removed only when the first and last characters are the same kind; "\"a'"
            // is unchanged. Strings shorter than two characters, such as a lone quote, are
            // returned as is.
            if (length >= 2)
            {
                if ((name[0] == '"') && (name[length - 1] == '"') || 
                    (((name[0] == '\'') && (name[length - 1] == '\''))))
                {
                    processedName = name.Substring(1, length - 2); // remove quotes before checking
                }
                else
                {
                    processedName = name;
                }
            }
            else
            {
                processedName = name;
            }

            return processedName;
        }

        /// <summary>
        /// Returns the first match of the regular expression in the text, or null on failure.
        /// </summary>
        /// <param name="pattern">Regex pattern</param>
        /// <param name="text">Text</param>
        /// <returns>The first match of the regular expression in the text, or null on failure.</returns>
        internal static Match Match(string pattern, string text)
        {
            // Regex.Match never returns null; on failure it returns a Match whose Success is
            // false.
            Regex regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase |
                                                                    RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.Singleline);
            return regex.Match(text);
        }

        /// <summary>
        /// Get schema and table name from Composite name seperated by '.'
        /// </summary>
        /// <param name="compositeName">Composite name</param>
        /// <param name="schemName">schema name</param>
        /// <param name="tablename">Table name</param>
        internal static void GetSchemaAndTableName(string compositeName, out string schemName, out string tablename)
        {
            schemName = null;
            tablename = null;

            if (string.IsNullOrEmpty(compositeName))
                return;

            int endIndex;
            // For a quoted schema the character after the closing quote is skipped as the dot
            // without checking it: "\"Hr\".EMP" gives schema "\"Hr\"" and table "EMP". A fully
            // quoted name such as "\"A.B\"" is all table, with no schema.
            if (compositeName.StartsWith(OracleSQLPlusConstants.DOUBLE_QOUTE))
            {
                endIndex = compositeName.IndexOf(OracleSQLPlusConstants.DOUBLE_QUOTE_CHAR, 1);
                if (compositeName.Length - 1 == endIndex)
                {
                    // it cannot be schem name
                    tablename = compositeName;
                    return;
                }

                schemName = compositeName.Substring(0, endIndex + 1);
                tablename = compositeName.Substring(endIndex + 2);
                return;
            }

            // Unquoted names split at the first dot: "A.B.C" gives schema "A" and table "B.C".
            // Quotes are kept in both parts.
            int dotIndex = compositeName.IndexOf('.');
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

        /// <summary>
        /// Simple method for checking given character is word seperator or not.
        /// </summary>
        /// <param name="character">A character</param>
        /// <returns>true; when its word seperator; otherwise false</returns>
        internal static bool IsCharWordSeprator(char character)
        {
            // Only space and tab count; line breaks do not.
            if (character == OracleSQLPlusConstants.SPACE || character == '\t')
                return true;

            return false;
        }

        /// <summary>
        /// Split input data on a seperator
        /// </summary>
        /// <param name="data">Input String</param>
        /// <returns>Array of splitted strings</returns>
        internal static string[] Split(string data)
        {
            string[] array = new string[]{};
            // Null or empty input gives an empty array.
            if (!string.IsNullOrEmpty(data))
                array = data.Split(OracleSQLPlusConstants.SEPRATOR_CHARS);
            return array;
        }

        /// <summary>
        /// Simple method to replace tab with space
        /// </summary>
        /// <param name="objectType">String</param>
        /// <returns>String with tabs replace with space</returns>
        public static string ReplaceTabWithSpace(string objectType)
        {
            string info = string.Empty;

            // Null or empty input gives an empty string, not null.
            if (!string.IsNullOrEmpty(objectType))
            {
                info = objectType.Replace('\t', OracleSQLPlusConstants.SPACE);
            }

            return info;
        }

        #region ColumnStats
        /// <summary>
        /// Computes mean of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>mean of list</returns>
        internal static double Mean(List<double> list)
        {
            // For an empty list, 0/0 gives NaN here and in the float and long overloads; the
            // decimal overload throws DivideByZeroException.
            double sum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                sum += list[i];
            }
            return sum / list.Count;
        }

        /// <summary>
        /// Computes mean of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>mean of list</returns>
        internal static float Mean(List<float> list)
        {
            float sum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                sum += list[i];
            }
            return sum / list.Count;
        }

        /// <summary>
        /// Computes mean of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>mean of list</returns>
        internal static double Mean(List<long> list)
        {
            long sum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                sum += list[i];
            }
            return (double)sum / list.Count;
        }

        /// <summary>
        /// Computes mean of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>mean of list</returns>
        internal static decimal Mean(List<decimal> list)
        {
            decimal sum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                sum += list[i];
            }
            return sum / list.Count;
        }

        /// <summary>
        /// Computes variance of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>variance of list</returns>
        internal static double Variance(List<double> list)
        {
            // For an empty list, the double, float and long overloads divide 0 by 0 and give NaN.
            // The decimal overload throws DivideByZeroException in Mean.
            double mean = Mean(list);
            double squareOfDifference = 0;
            for (int i = 0; i < list.Count; i++)
            {
                squareOfDifference += ((list[i] - mean) * (list[i] - mean));
            }

            // Sample variance divides by n-1. For [1,3]: mean 2, squared differences 1+1=2,
            // divisor 1, result 2. With one value the divisor is 1 and the result is 0.
            int numberofdata = list.Count - 1;
            // if single value, use actual error and not sample
            if (list.Count <= 1)
            {
                numberofdata = list.Count;
            }

            return squareOfDifference / numberofdata;
        }

        /// <summary>
        /// Computes variance of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>variance of list</returns>
        internal static float Variance(List<float> list)
        {
            float mean = Mean(list);
            float squareOfDifference = 0;
            for (int i = 0; i < list.Count; i++)
            {
                squareOfDifference += ((list[i] - mean) * (list[i] - mean));
            }

            int numberofdata = list.Count - 1;
            // if single value, use actual error and not sample
            if (list.Count <= 1)
            {
                numberofdata = list.Count;
            }

            return squareOfDifference / numberofdata;
        }

        /// <summary>
        /// Computes variance of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>variance of list</returns>
        internal static double Variance(List<long> list)
        {
            double mean = Mean(list);
            double squareOfDifference = 0;
            for (int i = 0; i < list.Count; i++)
            {
                squareOfDifference += ((list[i] - mean) * (list[i] - mean));
            }

            int numberofdata = list.Count - 1;
            // if single value, use actual error and not sample
            if (list.Count <= 1)
            {
                numberofdata = list.Count;
            }

            return squareOfDifference / numberofdata;
        }

        /// <summary>
        /// Computes variance of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>variance of list</returns>
        internal static decimal Variance(List<decimal> list)
        {
            decimal mean = Mean(list);
            decimal squareOfDifference = 0;
            for (int i = 0; i < list.Count; i++)
            {
                squareOfDifference += ((list[i] - mean) * (list[i] - mean));
            }

            int numberofdata = list.Count - 1;
            // if single value, use actual error and not sample
            if (list.Count <= 1)
            {
                numberofdata = list.Count;
            }

            return squareOfDifference / numberofdata;
        }

        /// <summary>
        /// Computes standard deviaiton of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>standard deviaiton of list</returns>
        internal static double StDeviation(List<double> list)
        {
            return Math.Sqrt(Variance(list));
        }

        /// <summary>
        /// Computes standard deviaiton of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>standard deviaiton of list</returns>
        internal static double StDeviation(List<long> list)
        {
            return Math.Sqrt(Variance(list));
        }

        /// <summary>
        /// Computes standard deviaiton of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>standard deviaiton of list</returns>
        internal static double StDeviation(List<float> list)
        {
            // The float variance is widened to double before the square root.
            return Math.Sqrt((double)Variance(list));
        }

        /// <summary>
        /// Computes standard deviaiton of given list
        /// </summary>
        /// <param name="list">List of data</param>
        /// <returns>standard deviaiton of list</returns>
        internal static double StDeviation(List<decimal> list)
        {
            // The decimal variance goes through double, so precision beyond double is lost.
            return Math.Sqrt(Convert.ToDouble(Variance(list)));
        }
        #endregion

        /// <summary>
        /// Used as util function, to accomodate around the strings
        /// </summary>
        /// <param name="textToSplit">string which needs to be split.</param>
        /// <param name="removeAllEmptyEntries">removes all empty strings after the split</param>
        /// <param name="removeLastEmptyEntry">removes last empty entry if it is there after </param>
        /// <returns>String Array having split elements</returns>
        internal static string[] SplitTextOnNewLine(string textToSplit, bool removeAllEmptyEntries, bool removeLastEmptyEntry)
        {
            if (null != textToSplit)
            {
                // Null input gives one empty entry, not an empty array.
                string[] tokens = textToSplit.Split(new string[] { OracleSQLPlusConstants.NEW_LINE, OracleSQLPlusConstants.SLASH_N, System.Environment.NewLine },
                    removeAllEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);

                // remove last empty entry hellps when we get the text from file, because there would append a new line at the end of text in file
                // this creates a problem, so we need to then remove it, if required.

                if ((!removeAllEmptyEntries) && removeLastEmptyEntry)
                {
                    // Only one trailing empty entry is dropped. Text ending in one line break has
                    // no empty last entry; text ending in two keeps one. A lone empty string stays
                    // as a single empty entry.
                    if (string.IsNullOrEmpty(tokens[tokens.Length - 1]) && (tokens.Length > 1))
                    {   //actually we need to omit the last entry
                        var tempTokens = new string[tokens.Length - 1];
                        Array.Copy(tokens, tempTokens, tokens.Length - 1);
                        tokens = tempTokens;
                    }
                }
                return tokens;
            }
            else
                return new string[] { string.Empty };
        }

        /// <summary>
        /// Used as util function, to accomodate around the strings
        /// </summary>
        /// <param name="text">text to append new line to</param>
        /// <returns>Text with new line</returns>
        internal static string AppendNewLineToTheEndofString(string text)
        {
            // This always appends "\r\n", whatever Environment.NewLine is, while
            // JoinTheLinesUsingNewLine joins with Environment.NewLine.
            return string.Format("{0}\r\n", text);
        }

        /// <summary>
        /// Used as util function, to join the strings
        /// </summary>
        /// <param name="textLines">lines which needs to be accommodated with newline in between</param>
        /// <returns></returns>
        internal static string JoinTheLinesUsingNewLine(IEnumerable<string> textLines, bool addNewLineInEnd = true)
        {
            var text = string.Join(System.Environment.NewLine, textLines);

            if (addNewLineInEnd)
            {
                //add new line in end
                text = AppendNewLineToTheEndofString(text);
            }

            return text;
        }

        /// <summary>
        /// Given the remove public.
        /// On new line add last but one entry
        /// </summary>
        /// <param name="text">text to use</param>
        /// <returns>String without first word if it is public</returns>
        internal static string RemovePublicFromStartofString(string text)
        {
            string result = text; // default resulting text content is same
            StringBuilder builder = new StringBuilder(2); // to hold the result content, stringbuilder, since there are two words by default

            // FIX for BUG 22230689 - SQLPLUS NEED TO LOOK FOR OBJECT TYPES IN UPPER CASE ONLY
            // fastest way is to binary search for last part of word in sorted collection of Prefix Type words
            string[] textParts = text.Split(new string[] { OracleSQLPlusConstants.NEW_LINE, OracleSQLPlusConstants.SPACE.ToString(), OracleSQLPlusConstants.SLASH_N, OracleSQLPlusConstants.TAB.ToString() }, StringSplitOptions.RemoveEmptyEntries);

            // Array.BinarySearch needs PREFIXES_OBJECT_TYPES sorted by the default string
            // CompareTo order; an unsorted array can miss entries. The first word is upper-cased,
            // so the entries must be upper case too. Only the first word is tested.
            if (textParts.Length > 0 && Array.BinarySearch(OracleSQLPlusConstants.PREFIXES_OBJECT_TYPES, textParts[0].ToUpper()) >= 0)
            { // FIX for BUG 22230689 - SQLPLUS NEED TO LOOK FOR OBJECT TYPES IN UPPER CASE ONLY
                // Prefix like private have been found, add the rest of words into result string
                for (int count = 1; count < textParts.Length; count++)
                {
                    builder.Append(textParts[count]).Append(" ");
                }

                // we've the result now
                result = builder.ToString().Trim();
            }

            return result;
        }

        /// <summary>
        /// Simple method for removing a char from begining of string if string present at first place, else string would be returned as such
        /// </summary>
        /// <param name="character">character to remove</param>
        /// <param name="bindVariableName">bind variable name</param>
        /// <returns>String without the leading character</returns>
        internal static string RemoveCharacterFromBeginingIfPresent(char character, string bindVariableName)
        {
            string stringResult = bindVariableName;

            if (!string.IsNullOrEmpty(bindVariableName))
            {
                // This removes everything up to the first occurrence, wherever it is: (':', ":x")
                // gives "x" and (':', "a:b") gives "b". If the character is last, as in ":", the
                // input is returned unchanged.
                int index = bindVariableName.IndexOf(character);
                // Just check it to see if colon is there
                if (index != -1 && (index + 1) < bindVariableName.Length)
                {
                    stringResult = bindVariableName.Substring(index + 1);
                }
            }

            return stringResult;
        }

        public static Tuple<string, string, string> ParseCreate(string commandText)
        {
            // remove comments so that its easy to parse
            commandText = RemoveComments(commandText);

            //OracleCommandBuilder has got the hard core logic for parting our database objects
            //however we actully have to work on the client side, specifically that of the
            //sqlplus...
            // Parse string
            // I'm using regular version of regex here
            // As there's no need to cache the dynamically built comparison
            string objectType = string.Empty;
            string schemaName = string.Empty;
            string objectName = string.Empty;

            // The alternatives list each longer form before its shorter prefix: DATABASE LINK
            // before DATABASE, MATERIALIZED VIEW LOG before MATERIALIZED VIEW, PACKAGE BODY before
            // PACKAGE, TYPE BODY before TYPE, SNAPSHOT LOG before SNAPSHOT. With the shorter one
            // first, "CREATE DATABASE LINK x" would take DATABASE as the type and LINK as the
            // object. IgnorePatternWhitespace drops the layout whitespace, so a space inside a
            // type must be written as \s+.
            string tempRegex = string.Format(@"CREATE\s+(or)?(\s+)?(REPLACE)?(\s+)?(?<{1}>({0}))", @"(CLUSTER)|
                              (CONTEXT)|
                              (CONTROLFILE)|
                              (DATABASE\s+LINK)|
                              (PUBLIC\s+DATABASE\s+LINK)|
                              (DATABASE)|
                              (DIMENSION)|
                              (DIRECTORY)|
                              (DISKGROUP)|
                              (FUNCTION)|
                              (INDEX)|
                              (INDEXTYPE)|
                              (JAVA)|
                              (LIBRARY)|
                              (MATERIALIZED\s+VIEW\s+LOG)|
                              (MATERIALIZED\s+VIEW)|
                              (NOFORCE\s+VIEW)|
                              (OPERATOR)|
                              (OUTLINE)|
                              (PACKAGE\s+BODY)|
                              (PACKAGE)|
                              (PFILE)|
                              (PROCEDURE)|
                              (PROFILE)|
                              (RESTORE\s+POINT)|
                              (ROLE)|
                              (ROLLBACK\s+SEGMENT)|
                              (SCHEMA)|
                              (SEQUENCE)|
                              (SPFILE)|
                              (SYNONYM)|
                              (PUBLIC\s+SYNONYM)|
                              (TABLESPACE)|
                              (TABLE)|
                              (TRIGGER)|
                              (TYPE\s+BODY)|
                              (TYPE)|
                              (USER)|
                              (VIEW)|
                              (SNAPSHOT\s+LOG)|
                            (SNAPSHOT)", "ObjectType") + // BUG 16766749 - ADD SUPPORT OF SYNONYM OBJECT TYPE - SYNONYM TOO!
                           @"\s+((((?<schema>([""'][^\""']+[""'])|([\w_\$#]+))) \s*\. \s*((?<object>([""'][^\""']+[""'])|([\w_\$#]+)))) | ((?<object>([""'][^\""']+[""'])|([\w_\$#]+))))";

            // main content is removed, to create a string as we needed
            Regex regex = new Regex(tempRegex, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
            // The pattern is not anchored, so the first CREATE found anywhere in the comment-free
            // text is used. For "create or replace package body hr.emp_pkg is" the schema is "hr"
            // and the object is "emp_pkg". Captured text keeps its case and any enclosing quotes.
            Match match = regex.Match(commandText);

            if ((match != null) && (match.Success))
            {
                objectType = RemovePublicFromStartofString(match.Groups["ObjectType"].Value);
                schemaName = match.Groups["schema"].Value;
                objectName = match.Groups["object"].Value;
            }

            // If nothing matches, all three parts are empty strings, never null.
            return new Tuple<string, string, string>(objectType, schemaName, objectName);
        }

        public static Tuple<string, string, string> ParseAlter(string commandText)
        {
            // remove comments so that its easy to parse
            commandText = RemoveComments(commandText);

            //OracleCommandBuilder has got the hard core logic for parting our database objects
            //however we actully have to work on the client side, specifically that of the
            //sqlplus...
            // Parse string
            // I'm using regular version of regex here
            // As there's no need to cache the dynamically built comparison
            string objectType = string.Empty;
            string schemaName = string.Empty;
            string objectName = string.Empty;

            // This uses the same type list, in the same order, for the same reason as in
            // ParseCreate. Whitespace after ALTER is optional here.
            string tempRegex = string.Format(@"ALTER(\s+)?(?<{1}>({0}))", @"(CLUSTER)|
                              (CONTEXT)|
                              (CONTROLFILE)|
                              (DATABASE\s+LINK)|
                              (PUBLIC\s+DATABASE\s+LINK)|
                              (DATABASE)|
                              (DIMENSION)|
                              (DIRECTORY)|
                              (DISKGROUP)|
                              (FUNCTION)|
                              (INDEX)|
                              (INDEXTYPE)|
                              (JAVA)|
                              (LIBRARY)|
                              (MATERIALIZED\s+VIEW\s+LOG)|
                              (MATERIALIZED\s+VIEW)|
                              (NOFORCE\s+VIEW)|
                              (OPERATOR)|
                              (OUTLINE)|
                              (PACKAGE\s+BODY)|
                              (PACKAGE)|
                              (PFILE)|
                              (PROCEDURE)|
                              (PROFILE)|
                              (RESTORE\s+POINT)|
                              (ROLE)|
                              (ROLLBACK\s+SEGMENT)|
                              (SCHEMA)|
                              (SEQUENCE)|
                              (SPFILE)|
                              (SYNONYM)|
                              (PUBLIC\s+SYNONYM)|
                              (TABLESPACE)|
                              (TABLE)|
                              (TRIGGER)|
                              (TYPE\s+BODY)|
                              (TYPE)|
                              (USER)|
                              (VIEW)|
                              (SNAPSHOT\s+LOG)|
                            (SNAPSHOT)", "ObjectType") + // BUG 16766749 - ADD SUPPORT OF SYNONYM OBJECT TYPE - SYNONYM TOO!
                           @"\s+((((?<schema>([""'][^\""']+[""'])|([\w_\$#]+))) \s*\. \s*((?<object>([""'][^\""']+[""'])|([\w_\$#]+)))) | ((?<object>([""'][^\""']+[""'])|([\w_\$#]+))))";

            // main content is removed, to create a string as we needed
            Regex regex = new Regex(tempRegex, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
            Match match = regex.Match(commandText);

            if ((match != null) && (match.Success))
            {
                objectType = RemovePublicFromStartofString(match.Groups["ObjectType"].Value);

                //BUG 12662894 - SRD 2030457 - SQL*PLUS COMPILE FOR PACKAGE OBJECTS OF VERSION 12C R1 IS THROWING ERROR
                //BUG 12913175 - PACKAGE/TYPE/PACKAGE BODY/TYPE BODY IS NOT RUNNING IF BODY KEYWORD IN SPECIFIED
                //check if types and packages with body keyword are involved

                if (objectType.ToUpperInvariant().Equals(OracleSQLPlusConstants.PACKAGE) || objectType.ToUpperInvariant().Equals("TYPE"))
                {
                    // compileBodyParsing scans the whole text, not just the part after the object
                    // name. Only COMPILE [DEBUG] BODY adds the suffix; COMPILE PACKAGE, COMPILE
                    // SPECIFICATION or a bare COMPILE leave the type unchanged. Example: "ALTER
                    // PACKAGE hr.p COMPILE DEBUG BODY" gives type "PACKAGE BODY".
                    Match matchComile = compileBodyParsing.Match(commandText);
                    if (matchComile.Success && matchComile.Groups["compiling"].Success && matchComile.Groups["compileUnit"].Success && string.Equals(matchComile.Groups["compileUnit"].Value, "BODY", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // modify object type to have BODY suffix for unique key content in dictionary
                        objectType = objectType + OracleSQLPlusConstants.SPACE + ToTitleCase("BODY");
                    }
                }

                schemaName = match.Groups["schema"].Value;
                objectName = match.Groups["object"].Value;
            }

            return new Tuple<string, string, string>(objectType, schemaName, objectName);
        }

        /// <summary>
        /// Utility method to assit editor, this is because editor would recieve any data in right form with in validation.
        /// It is pre processed before providing it to the client for view.
        /// </summary>
        /// <param name="data"></param>
        /// <returns>THis would return the value which is pre processed</returns>
        public static string PreProcessName(string data)
        {
            string processedContent = string.Empty;
            if (null != data)
            {
                if (data.StartsWith(OracleSQLPlusConstants.DOUBLE_QOUTE))
                {
                    // Trim strips every leading and trailing quote of that kind: "\"\"a\"\"" gives
                    // "a". Quoted text keeps its case. Unquoted text is upper-cased without
                    // trimming, and null gives an empty string.
                    processedContent = data.Trim(OracleSQLPlusConstants.DOUBLE_QUOTE_CHAR);
                }
                else if (data.StartsWith(OracleSQLPlusConstants.SINGLE_QOUTE))
                {
                    processedContent = data.Trim(OracleSQLPlusConstants.SINGLE_QUOTE_CHAR);
                }
                else
                {
                    processedContent = data.ToUpperInvariant();
                }
            }

            return processedContent;
        }
        #endregion
    }
    #endregion
}
