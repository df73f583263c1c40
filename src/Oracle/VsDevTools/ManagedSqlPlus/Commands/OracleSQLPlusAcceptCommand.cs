/*
 * Handles the ACCEPT command. Execute removes continuation characters, then Parse matches the
 * static regex to get the variable name, an optional data type and the rest of the line, and walks
 * that rest as option tokens to fill a new substitution variable. Execute then raises
 * PopulateSubstitutionVariable through the session's UIService, passing the variable, the command
 * and the prompt text. It keeps the returned value if the event argument validates it, and
 * otherwise uses the variable's default. Either way the variable goes back into the session, and
 * the command itself outputs an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    ///  Command to accept values for variables
    /// </summary>
    internal class OracleSQLPlusAcceptCommand : OracleSQLPlusISQLPlusCommand
    {
        #region Declarations

        /// <summary>
        /// Cache for the pattern built from Keyword. It is filled on the first read of
        /// KeywordRegex.
        /// </summary>
        private static string _KeywordRegex;

        private static string ACCEPT_COMMAND_REGEX;

        /// <summary>
        /// Accept <Variable Name> <Data Type> format <Converting Format> prompt <Prompting Displayed>
        /// </summary>
        private static Regex regex;

        #endregion

        #region Public Methods

        static OracleSQLPlusAcceptCommand()
        {
            // IgnorePatternWhitespace drops the literal spaces in this pattern, so they only aid
            // reading. At least one whitespace must follow the keyword. The lookaheads need
            // whitespace or line end after the name and after the type, so in "ACCEPT x NUMBERS"
            // no data type is taken and "NUMBERS" lands in additionalInfo.
            ACCEPT_COMMAND_REGEX = "(" + KeywordRegex + ") [\\s]+ (?<variableName>[\\w_]+)(?=((\\s+)|$))[\\s]*(?<dataType>(NUM(BER)? | CHAR | DATE | BINARY_FLOAT | BINARY_DOUBLE)(?=((\\s+)|$)))?[\\s]*(?<additionalInfo>(.*))";
            regex = new Regex(ACCEPT_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession sQLPLUSSession)
        {
            if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_ACCEPT)
            {
                OracleSQLPlusSubstitutionVariable variable = null;
                Tuple<OracleSQLPlusSubstitutionVariable, string, string, string> parseResultTuple = Parse(OracleSQLPlusHelper.RemoveContinuationChar(command.Sql), sQLPLUSSession);
                variable = parseResultTuple.Item1;
                if (variable == null || (string.IsNullOrEmpty(variable.Name)))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ACCEPT_COMMAND_MUST_SPECIFY_VARIABLE_NAME, null);
                }

                OracleSQLPlusSubstitutionUserInputEventArg eventArg = new OracleSQLPlusSubstitutionUserInputEventArg();
                eventArg.Variable = variable;

                eventArg.Command = command;
                // Only the prompt text, the third tuple item, reaches the UI, with tabs turned
                // into spaces.
                eventArg.PromptText = OracleSQLPlusHelper.ReplaceTabWithSpace(parseResultTuple.Item3);

                object value = sQLPLUSSession.UIService.DoOperation<object, OracleSQLPlusSubstitutionUserInputEventArg>(OracleSQLPlusOperationNames.PopulateSubstitutionVariable, eventArg, true);
                // Validate returns a tuple whose first item says whether the value is acceptable.
                // A rejected value is not an error: the variable falls back to SetDefault.
                if (eventArg.Validate(value).Item1)
                {
                    eventArg.Variable.Value = value;
                }
                else
                {
                    eventArg.Variable.SetDefault();
                }

                // Stores the variable whether it got the entered value or its default, so later
                // substitutions can see it.
                sQLPLUSSession.SetVariableValue(variable);
            }

            // A command of any other subtype skips the block above and also returns this empty
            // result.
            return new OracleSQLPlusResultContainer(string.Empty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The method , parses the text and sets up the required settings for Accept command 
        /// </summary>
        /// <param name="commandText"></param>
        private static Tuple<OracleSQLPlusSubstitutionVariable, string, string, string> Parse(string commandText, OracleSQLPlusSession session)
        {
            // A new variable is made on each call; the option branches below fill its Format,
            // DefaultValue, Value and SQLPlusDataType.
            OracleSQLPlusSubstitutionVariable variable = new OracleSQLPlusSubstitutionVariable();
            // prompt becomes "true" after PROMPT and "false" after NOPROMPT, and stays null if
            // neither appears; hide becomes "true" after HIDE.
            string prompt = null;
            string promptText = null;
            string hide = null;
            
            Regex specialCharRegex = null;
            if (!string.IsNullOrWhiteSpace(session.SET_ESCAPE.SpecialCharacter))
            {
                string specialCharPattern = string.Format("{0}([^\\s]+)", Regex.Escape(session.SET_ESCAPE.SpecialCharacter));
                specialCharRegex = new Regex(specialCharPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            }

            Match match = regex.Match(commandText);
            if (match != null && match.Success)
            {
                variable.Name = match.Groups["variableName"].Value;
                if (string.IsNullOrEmpty(variable.Name))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ACCEPT_COMMAND_MUST_SPECIFY_VARIABLE_NAME, null);
                }
                
                (bool IsTypeValid, string Type) = IsDataTypeValid(commandText);
                // IsDataTypeValid reads the third word of the whole command on its own, apart from
                // the regex. An unknown type such as "ACCEPT x VARCHAR2" is rejected here, with
                // that word in the message.
                if (!IsTypeValid)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ACCEPT_COMMAND_ILL_FORMED_ACCEPT_COMMAND, new object[] { Type });
                }

                // A type captured by the regex wins; otherwise the variable's existing type is
                // kept, upper-cased.
                variable.SQLPlusDataType = !String.IsNullOrEmpty(match.Groups["dataType"].Value) ? match.Groups["dataType"].Value : variable.SQLPlusDataType.ToUpperInvariant();
                // Both NUM and NUMBER end up as "NUMBER".
                if (!string.IsNullOrEmpty(variable.SQLPlusDataType) && variable.SQLPlusDataType.StartsWith("NUM", StringComparison.OrdinalIgnoreCase))
                {
                    variable.SQLPlusDataType = "NUMBER";
                }

                string additionalInfo = match.Groups["additionalInfo"].Value;
                if (!string.IsNullOrEmpty(additionalInfo) && !string.IsNullOrWhiteSpace(additionalInfo))
                {
                    List<Token> tokens = OracleSQLPlusHelper.GetTokens(additionalInfo);
                    if (tokens != null && tokens.Count > 0)
                    {
                        int tokenCounter = 0;
                        // Each branch moves tokenCounter itself: by two for options with a value
                        // (through ReadArgument) and by one for flags. Example: tokens FORMAT,
                        // A10, PROMPT, 'Name' move the counter 0, 2, 4, and the loop stops.
                        while (tokenCounter < tokens.Count)
                        {
                            if (OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex("FOR[MAT]"), tokens[tokenCounter].Value))
                            {
                                Tuple<int, string> readArgument = ReadArgument(tokens, tokenCounter, additionalInfo);
                                tokenCounter = readArgument.Item1;
                                variable.Format = readArgument.Item2;
                            }
                            else if (OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex("DEF[AULT]"), tokens[tokenCounter].Value))
                            {
                                Tuple<int, string> readArgument = ReadArgument(tokens, tokenCounter, additionalInfo);
                                tokenCounter = readArgument.Item1;
                                variable.DefaultValue = readArgument.Item2;
                                // DEFAULT also sets Value, so the variable already holds the
                                // default when the UI is asked.
                                variable.Value = readArgument.Item2;
                            }
                            else if (OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex("PRO[MPT]"), tokens[tokenCounter].Value))
                            {
                                prompt = "true";
                                Tuple<int, string> readArgument = ReadArgument(tokens, tokenCounter, additionalInfo);
                                tokenCounter = readArgument.Item1;
                                promptText = readArgument.Item2;
                            }
                            else if (OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex("NOPR[OMPT]"), tokens[tokenCounter].Value))
                            {
                                prompt = "false";
                                tokenCounter = tokenCounter + 1;
                            }
                            else if (OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex("HIDE"), tokens[tokenCounter].Value))
                            {
                                // Hide is an unsupported option. No need to throw any exception.
                                hide = "true";
                                tokenCounter = tokenCounter + 1;
                            }
                            else
                            {
                                // An unknown token stops the whole command; the message quotes
                                // that token and all tokens after it.
                                string tokenString = GetTextFromCurrrentTokenTillEnd(tokenCounter, tokens);
                                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ACCEPT_COMMAND_ILL_FORMED_ACCEPT_COMMAND, new object[] { tokenString });
                            }
                        }
                    }
                }
            }
            else
            {
                // A line with no variable name after the keyword does not match at all and gets
                // this general syntax error.
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ACCEPT_COMMAND_SYNTAX_ERROR, null);
            }

            // Tuple order: variable, prompt flag, prompt text, hide flag.
            return new Tuple<OracleSQLPlusSubstitutionVariable, string, string, string>(variable, prompt, promptText, hide);
        }

        /// <summary>
        /// Joins the tokens from tokenCounter to the end with OracleSQLPlusConstants.SPACE. With 5
        /// tokens and tokenCounter 2 it takes the last 3. If the counter is already at or past the
        /// end, the result is an empty string.
        /// </summary>
        private static string GetTextFromCurrrentTokenTillEnd(int tokenCounter, List<Token> tokens)
        {
            bool isTokenCounterIsLessthanTokensCount = tokenCounter < tokens.Count;
            string tokenString = string.Empty;
            if (!isTokenCounterIsLessthanTokensCount)
            {
                return tokenString;
            }
            int lengthOfTokenString = tokens.Count - tokenCounter;

            tokenString = string.Join(OracleSQLPlusConstants.SPACE, tokens.TakeLast(lengthOfTokenString));

            return tokenString;
        }

        /// <summary>
        /// The option keyword is at tokenCounter and its value is the next token, with surrounding
        /// quotes removed. The returned counter points past both, so tokens FORMAT, 999 at 0 give
        /// (2, "999"). A keyword that is the last token throws the ill-formed error, quoting the
        /// whole option text.
        /// </summary>
        private static Tuple<int, string> ReadArgument(List<Token> tokens, int tokenCounter, string commandtext)
        {
            string semanticElementString = string.Empty;
            if (tokenCounter + 1 < tokens.Count)
            {
                semanticElementString = OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(tokens[tokenCounter + 1].Value);

                tokenCounter++;
                tokenCounter++;
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ACCEPT_COMMAND_ILL_FORMED_ACCEPT_COMMAND, new object[] { commandtext });
            }
            return new Tuple<int, string>(tokenCounter, semanticElementString);
        }

        private static string RemoveQuotes(string promptText)
        {
            string promptTextWithoutQuotes = string.Empty;
            if (!string.IsNullOrEmpty(promptText))
            {
                promptTextWithoutQuotes = OracleSQLPlusHelper.TrimIdentifier(promptText);
            }

            return promptTextWithoutQuotes;
        }

        #endregion Private Methods

        #region Properties

        internal static string Keyword
        {
            get { return "ACC[EPT]"; }
        }

        private static string KeywordRegex
        {
            get
            {
                // The pattern is generated on the first read, which is the static constructor's,
                // so a value set later does not change the regex already built.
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

        /// <summary>
        /// Takes the word at index 2 of OracleSQLPlusHelper.Split, which is the word after the
        /// variable name. It passes if it is empty, starts with NUM, equals CHAR, DATE,
        /// BINARY_FLOAT or BINARY_DOUBLE, or starts like an option keyword (FOR, PRO, NOPR, DEF,
        /// HIDE). Options are allowed there because they may follow the name directly. The word is
        /// returned so the caller can quote it.
        /// </summary>
        public static (bool IsTypeValid, string Type) IsDataTypeValid(string commandText)
        {
            string type = string.Empty;
            string[] acceptCommand = OracleSQLPlusHelper.Split(commandText);
            if (acceptCommand.Length >= 3)
            {
                type = acceptCommand[2];
            }

            bool isTypeValid = false;
            if (type.StartsWith("NUM", StringComparison.OrdinalIgnoreCase) || type.Equals("CHAR", StringComparison.OrdinalIgnoreCase) || type.Equals("DATE", StringComparison.OrdinalIgnoreCase) || type.Equals("BINARY_FLOAT", StringComparison.OrdinalIgnoreCase) || type.Equals("BINARY_DOUBLE", StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(type) || type.StartsWith("FOR", StringComparison.OrdinalIgnoreCase) || type.StartsWith("PRO", StringComparison.OrdinalIgnoreCase) || type.StartsWith("NOPR", StringComparison.OrdinalIgnoreCase) || type.StartsWith("DEF", StringComparison.OrdinalIgnoreCase) || type.StartsWith("HIDE", StringComparison.OrdinalIgnoreCase))
            {
                isTypeValid = true;
            }

            return (isTypeValid, type);
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        #endregion Properties
    }
}
