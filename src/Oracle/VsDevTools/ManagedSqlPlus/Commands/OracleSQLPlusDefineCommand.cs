/*
 * Handles DEFINE. A regular expression splits the text into a variable name, an optional EQUAL
 * sign and a value, and the sign chooses between assignment and lookup. Assignment checks quotes,
 * trims the value and stores the variable in the session. Lookup formats one stored variable as a
 * DEFINE line, or every variable when no name is given and the lookup finds nothing. Bad syntax, a
 * sign without a value, a value without a sign, an unknown name and an empty variable list each
 * raise their own error.
 */
using ZalraNia;
using System;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusDefineCommand : OracleSQLPlusISQLPlusCommand
    {
        #region Static members
        /// <summary>
        /// With name X, value 5 and type CHAR this gives DEFINE X            = "5" (CHAR).
        /// </summary>
        private const string DEFINE_COMMAND_RESULT_FORMAT = "DEFINE {0}            = \"{1}\" ({2})";
        #region Properties
        internal static String Keyword
        {
            get
            {
                return DEFINE_COMMAND;
            }
        }
        private static string _KeywordRegex;
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }

                return _KeywordRegex;
            }
            set { _KeywordRegex = value; }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// IgnorePatternWhitespace drops the literal space after the keyword, so whitespace then a
        /// name of non-space characters other than '=' must follow. The whole tail is optional, so
        /// the keyword alone matches with an empty name. Without Singleline the value stops at a
        /// line break.
        /// </summary>
        private static String DEFINE_COMMAND_REGEX = KeywordRegex + @" " + @"(([\s]+(?<variableName>" +
                                                     @"([^\s=]+)" + @"))[\s]*" +
                    @"(?<IsDefine>(" + OracleConstants.EQUAL + @"))?[\s]*(?<variableValue>.+)?)?";

        private static Regex regularExpression = new Regex(
                    DEFINE_COMMAND_REGEX,
                    RegexOptions.IgnoreCase | RegexOptions.Multiline |
                        RegexOptions.IgnorePatternWhitespace
                    );

        private const String DEFINE_COMMAND = "DEF[INE]";

        #endregion
        #region Public methods
        /// <summary>
        /// Executes the define command
        /// </summary>
        /// <param name="command">The sqlplus define command</param>
        /// <returns>The symbol and its associated value in a resultcontainer</returns>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            #region G_S_DEFINE
            String result = string.Empty;
            // Any other subtype skips all work and returns an empty result.
            if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_DEFINE)
            {
                #region DEFINE COMMAND
                Tuple<OracleSQLPlusDefineCommandMode, OracleSQLPlusSubstitutionVariable> parseResult = null;
                OracleSQLPlusSubstitutionVariable substitutionVariable = new OracleSQLPlusSubstitutionVariable();

                // Parse the command text
                parseResult = Parse(substitutionVariable, OracleSQLPlusHelper.RemoveContinuationChar(command.ModifiedSQL));

                if (parseResult.Item1 == OracleSQLPlusDefineCommandMode.ValueCheck)
                {
                    // Parse upper-cased the name, so the lookup uses the upper-case form.
                    substitutionVariable = session.GetVariableValue(parseResult.Item2.Name);

                    if (substitutionVariable != null)
                    {
                        result =
                            String.Format(DEFINE_COMMAND_RESULT_FORMAT, substitutionVariable.Name,
                                          substitutionVariable.Value, substitutionVariable.SQLPlusDataType);
                    }
                    else if (String.IsNullOrEmpty(parseResult.Item2.Name))
                    {
                        // Each variable becomes one DEFINE line, separated by Environment.NewLine;
                        // an empty list raises the no-symbols error instead.
                        var variables = session.GetSubstitutionVariables();
                        if (variables.Count == 0)
                        {
                            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEFINE_COMMAND_NO_SYMBOLS_CURRENTLY_DEFINED, null);
                        }
                        else
                        {
                            foreach (OracleSQLPlusSubstitutionVariable v in variables)
                            {
                                if (!String.IsNullOrEmpty(result))
                                {
                                    result = String.Format("{0}{1}", result, Environment.NewLine);
                                }
                                result = String.Format("{0}{1}", result,
                                    String.Format(DEFINE_COMMAND_RESULT_FORMAT, v.Name, v.Value, v.SQLPlusDataType));
                            }
                        }
                    }
                    else
                    {
                        // A given name that is not defined raises an error naming it.
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEFINE_COMMAND_SYMBOL_IS_UNDEFINED, new Object[] { parseResult.Item2.Name });
                    }

                }
                else if (parseResult.Item1 == OracleSQLPlusDefineCommandMode.Assignment)
                {
                    // Quotes are checked before TrimIdentifier runs, and the trimmed value is what
                    // the session stores.
                    OracleSQLPlusHelper.ValidateQuotations(parseResult.Item2.Value.ToString(), String.Empty);
                    parseResult.Item2.Value = OracleSQLPlusHelper.TrimIdentifier(parseResult.Item2.Value.ToString());
                    session.SetVariableValue(parseResult.Item2);
                }

                #endregion
            }
            #endregion
            return new OracleSQLPlusResultContainer(result);
        }

        /// <summary>
        /// Fills the passed variable in place and returns it with the mode; every variable gets
        /// type string and data type CHAR.
        /// </summary>
        private static Tuple<OracleSQLPlusDefineCommandMode, OracleSQLPlusSubstitutionVariable> Parse(OracleSQLPlusSubstitutionVariable variable, String commandText)
        {
            #region DEFINE COMMAND
            OracleSQLPlusDefineCommandMode defineMode = OracleSQLPlusDefineCommandMode.None;
            // For the 'define' family of commands, the commandText is the variable name followed by 
            // optional whitespace, followed by an =, followed by optional whitespace followed by
            //  the value

            Match match = regularExpression.Match(commandText);
            if (match != null && match.Success)
            {
                // The name is validated before it is upper-cased, so abc is stored as ABC.
                OracleSQLPlusHelper.ValidateVariableName(match.Groups["variableName"].Value);
                variable.Name = match.Groups["variableName"].Value.ToUpperInvariant();
                variable.Type = typeof(string);
                variable.SQLPlusDataType = "CHAR";
                // Only the first string token of the value text is kept, after continuation
                // characters are removed. With no value text the value is empty, which the mode
                // checks below rely on.
                if (!String.IsNullOrEmpty(match.Groups["variableValue"].Value))
                {
                    variable.Value = OracleSQLPlusHelper.GetFirstStringToken(OracleSQLPlusHelper.RemoveContinuationChar(match.Groups["variableValue"].Value), true, true).Item1;
                }
                else
                {
                    variable.Value = String.Empty;
                }
                // A sign followed by nothing throws the requires-a-value error. A non-empty value
                // with no sign throws the requires-equal-sign error. A name alone, such as DEFINE
                // abc, becomes a lookup of ABC.
                if (!String.IsNullOrEmpty(match.Groups["IsDefine"].Value))
                {
                    #region DEFINE = VALUE COMMAND
                    if (String.IsNullOrEmpty(variable.Value.ToString()))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEFINE_REQUIRES_A_VALUE_FOLLOWING_EQUAL_SIGN, null);
                    }
                    defineMode = OracleSQLPlusDefineCommandMode.Assignment;
                    #endregion DEFINE = VALUE COMMAND
                }
                else
                {
                    #region DEFINE VALUE CHECK COMMAND
                    if (!String.IsNullOrEmpty(variable.Value.ToString()))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEFINE_COMMAND_DEFINE_REQUIRES_EQUAL_SIGN, null);
                    }
                    defineMode = OracleSQLPlusDefineCommandMode.ValueCheck;
                    #endregion DEFINE VALUE CHECK COMMAND
                }
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEFINE_COMMAND_SYNTAX_ERROR, null);
            }
            #endregion DEFINE COMMAND
            return new Tuple<OracleSQLPlusDefineCommandMode, OracleSQLPlusSubstitutionVariable>(defineMode, variable);
        }
        #endregion
        #endregion
    }
}
