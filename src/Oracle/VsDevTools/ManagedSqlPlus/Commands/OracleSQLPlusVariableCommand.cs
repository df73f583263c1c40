/*
 * Implements the VARIABLE command, which either declares a bind variable or displays one or all of
 * them. Execute strips continuation characters, and Parse returns a tuple of name, data type,
 * mode, size and length semantics. In Declare mode it builds an OracleSQLPlusBindVariable and
 * stores it in the session; in Display mode it reads variables back from the session. Parse first
 * tries the full declaration pattern and, when that fails, falls back to splitting the text into
 * tokens, which covers a bare keyword or a keyword plus a name. GetSizeAndSemantics checks and
 * splits size text such as '20 CHAR'.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusVariableCommand : OracleSQLPlusISQLPlusCommand
    {
        internal static string Keyword
        {
            get { return "VAR[IABLE]"; }
        }

        private static string _KeywordRegex;

        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return OracleSQLPlusVariableCommand._KeywordRegex;
            }
            set { OracleSQLPlusVariableCommand._KeywordRegex = value; }
        }

        /// <summary>
        /// Full declaration pattern built in the static constructor; it spells out the VAR
        /// abbreviations itself instead of using KeywordRegex.
        /// </summary>
        private static Regex regex = null;

        private static string VARIABLE_COMMAND_REGEX;

        /// <summary>
        /// Keyword-only pattern, used by the fallback path in Parse to check the first token.
        /// </summary>
        private static Regex variableKeywordregex = null;

        static OracleSQLPlusVariableCommand()
        {
            //VAR[IABLE] [variable [ NUMBER | CHAR | CHAR (n [CHAR|BYTE]) | VARCHAR2 (n [CHAR| BYTE]) | NCHAR | NCHAR (n)
            //  | NVARCHAR2 (n) | CLOB | NCLOB | BLOB | BFILE | REFCURSOR | BINARY_FLOAT | BINARY_DOUBLE ] ]

            VARIABLE_COMMAND_REGEX =
                @"(VAR((IABLE)|(IABL)|(IAB)|(IA)|(I))?)(\s*)" +
                @"((\s+(?<variableName> (\p{L}((\w)|([$#_])){0,29})))" +
                @"\s*" +
                @"((\s+(?<dataType>" +
                "\r\n\r\n(NUMBER)|" +
                "\r\n" + @"(NVARCHAR2[\s]* ((\([\s]*(?<size>(\d+))?[\s]*\)))?)|" +
                "\r\n" + @"(VARCHAR2[\s]*((\([\s]*(?<size>(\d+(\s+((CHAR)|(BYTE)))?))?[\s]*\)))?)|" +
                "\r\n" + @"(NCHAR[\s]* \([\s]*(?<size>(\d+))?[\s]*\)) |" +
                "\r\n" + @"(NCHAR)|" +
                "\r\n" + @"(CHAR[\s]*((\([\s]*(?<size>(\d+(\s+((CHAR)|(BYTE)))?))?[\s]*\)))?)|" +
                "\r\n" + @"(CHAR)|" +
                "\r\n" + @"(NCLOB)|" +
                "\r\n" + @"(CLOB)|" +
                "\r\n" + @"(BFILE)|" +
                "\r\n" + @"(BLOB)|" +
                "\r\n" + @"(BINARY_FLOAT)|" +
                "\r\n" + @"(BINARY_DOUBLE)|" +
                "\r\n" + @"(REFCURSOR)" +
                @"))))(?<invalidChars>(.+))?";


            regex = new Regex(
                VARIABLE_COMMAND_REGEX,
                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

            variableKeywordregex = new Regex(KeywordRegex,
                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        public override OracleSQLPlusIResultContainer Execute(
            OracleSQLPlusISQLCommand command,
            OracleSQLPlusSession session)
        {
            OracleSQLPlusIResultContainer results = null;

            // Starts empty, so a Declare result carries an empty list in its payload.
            List<OracleSQLPlusBindVariable> bindVariables = new List<OracleSQLPlusBindVariable>();

            Tuple<string, string, VariableCommandMode, int, VariableLengthSemantics> parseResult = OracleSQLPlusVariableCommand.Parse(
                OracleSQLPlusHelper.RemoveContinuationChar(command.ModifiedSQL));

            VariableCommandMode commandMode = parseResult.Item3;
            if (VariableCommandMode.Declare == commandMode)
            {
                OracleSQLPlusBindVariable bindVariable = new OracleSQLPlusBindVariable(
                                                                session, parseResult.Item1, parseResult.Item2,
                                                                command, parseResult.Item4, parseResult.Item5);

                session.SetVariableValue(bindVariable);
                results = new OracleSQLPlusResultContainer(command);
            }
            else if (VariableCommandMode.Display == commandMode)
            {
                // An empty name, as from a plain VAR, lists every bind variable in the session; a
                // given name lists only that variable, which must already be declared.
                if (string.IsNullOrEmpty(parseResult.Item1))
                {
                    bindVariables = session.GetBindVariables();
                }
                else
                {
                    OracleSQLPlusBindVariable bindVariable = session.GetBindVariable(parseResult.Item1);
                    if (null == bindVariable)
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMAND_BIND_VARIABLE_NOT_DECLARED, parseResult.Item1);
                    }
                    bindVariables.Add(bindVariable);
                }

                results = new OracleSQLPlusResultContainer(command)
                {
                    Payload = new Tuple<List<OracleSQLPlusBindVariable>, VariableCommandMode>(bindVariables, commandMode)
                };
            }
            // Every non-null result gets the variable list and mode as its payload; for any other
            // mode, results stays null and null is returned.
            if (null != results)
            {
                results.Payload = new Tuple<List<OracleSQLPlusBindVariable>, VariableCommandMode>(bindVariables, commandMode);
            }
            return results;
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        private static Tuple<string, string, VariableCommandMode, int, VariableLengthSemantics> Parse(string commandText)
        {
            string variable = string.Empty, dataType = string.Empty;

            VariableCommandMode commandMode = VariableCommandMode.None;

            int variableSize = 0; VariableLengthSemantics variableSemantics = VariableLengthSemantics.None;

            // The match is not anchored, so the first place where the declaration pattern fits is
            // used.
            var match = regex.Match(commandText);

            if (null != match && match.Success)
            {
                // If invalidchars is not empty, throw exception
                // Note the case where only Variable name is specified is a VALID scenario

                string invalidChars = !string.IsNullOrEmpty(match.Groups["invalidChars"].Value)
                                      ? match.Groups["invalidChars"].Value
                                      : string.Empty;

                // Trailing text made only of whitespace is accepted. Any other text after the
                // type, as in VAR x NUMBER y, is a syntax error.
                if (!string.IsNullOrEmpty(invalidChars) && !string.IsNullOrWhiteSpace(invalidChars))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);
                }

                variable = !string.IsNullOrEmpty(match.Groups["variableName"].Value)
                           ? match.Groups["variableName"].Value
                           : string.Empty;

                dataType =
                     OracleSQLPlusHelper.ReplaceTabWithSpace(
                        !string.IsNullOrEmpty(match.Groups["dataType"].Value)
                        ? match.Groups["dataType"].Value
                        : string.Empty);

                // Only types written with a parenthesised size fill this group. For VARCHAR2(20
                // CHAR) it holds '20 CHAR', which gives size 20 and Char semantics; NUMBER leaves
                // size 0 and semantics None.
                if (!string.IsNullOrEmpty(match.Groups["size"].Value))
                {
                    var parseResult = GetSizeAndSemantics(match.Groups["size"].Value);

                    variableSize = parseResult.Item1;
                    variableSemantics = parseResult.Item2;

                }


                // A declaration needs both a name and a type; anything else is treated as a
                // display request.
                if (!string.IsNullOrEmpty(variable) && !string.IsNullOrEmpty(dataType))
                {
                    commandMode = VariableCommandMode.Declare;
                }
                else
                {
                    commandMode = VariableCommandMode.Display;
                }
            }
            else
            {
                // Fallback when the declaration pattern does not match, as with VAR or VAR x with
                // no type: the text is split on the separator characters, with empty entries
                // dropped.
                String[] splits = commandText.Split(OracleSQLPlusConstants.SEPRATOR_CHARS,
                                                    StringSplitOptions.RemoveEmptyEntries);

                // One or two tokens are accepted only when the first one is the VAR keyword: VAR
                // displays all variables and VAR x displays x.
                if (splits.Length <= 2)
                {
                    Match variablekeywordMatch = OracleSQLPlusVariableCommand.variableKeywordregex.Match(splits[0]);

                    if (null != variablekeywordMatch && variablekeywordMatch.Success)
                    {
                        commandMode = VariableCommandMode.Display;
                        if (splits.Length > 1)
                        {
                            variable = splits[1];
                        }
                    }
                    else
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);
                    }
                }
                else if (splits.Length > 1)
                {

                    // Three or more tokens that did not fit the declaration pattern, such as VAR x
                    // FOO, are a syntax error.
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);

                }

            }
            return new Tuple<String, string, VariableCommandMode, int, VariableLengthSemantics>(
                           variable, dataType, commandMode, variableSize, variableSemantics);
        }

        /// <summary>
        /// Turns the captured size text into a positive length and optional CHAR or BYTE semantics,
        /// and throws a syntax error for any other shape, including empty text.
        /// </summary>
        private static Tuple<int, VariableLengthSemantics> GetSizeAndSemantics(string size)
        {
            int variableSize = 0;
            VariableLengthSemantics variableSemantics = VariableLengthSemantics.None;

            if (!string.IsNullOrEmpty(size))
            {
                String[] splits = size.Split(OracleSQLPlusConstants.SEPRATOR_CHARS,
                                             StringSplitOptions.RemoveEmptyEntries);

                // TryParse fails for numbers beyond Int32, so a size like 99999999999 is a syntax
                // error too; a size of 0 is rejected explicitly.
                if (splits.Length >= 1 && Int32.TryParse(splits[0], out variableSize))
                {
                    if (variableSize == 0)
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);
                    }

                    // The second token is compared in upper case, so 'char' and 'Byte' are
                    // accepted; any other word, or a third token, is a syntax error.
                    if (splits.Length == 2 )
                    {
                        if (string.Equals(splits[1].ToUpperInvariant(), "CHAR"))
                        {
                            variableSemantics = VariableLengthSemantics.Char;
                        }
                        else if (string.Equals(splits[1].ToUpperInvariant(), "BYTE"))
                        {
                            variableSemantics = VariableLengthSemantics.Byte;
                        }
                        else
                        {
                            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);
                        }
                    }
                    else if (splits.Length > 2)
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);
                    }
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);
                }
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR, null);
            }

            return new Tuple<int, VariableLengthSemantics>(variableSize, variableSemantics);

        }
    }
}
