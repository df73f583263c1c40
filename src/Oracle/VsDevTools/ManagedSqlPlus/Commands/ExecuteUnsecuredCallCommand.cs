/*
 * Runs an EXEC[UTE] command by taking the text after the keyword, turning the literal arguments of
 * a procedure call into temporary session bind variables, and running the result as an anonymous
 * PL/SQL block. Execute drives the path. Parse isolates the argument, and UnsecuredProcedureCall
 * with GetOperation groups the literal tokens. MakeBindVariables then registers one ExecVarN
 * variable per group, ReplaceLiteralParameters rewrites the text to refer to them, and
 * FormatCommandArgument wraps it in BEGIN ... END; before the script parser and statement
 * executors run it. A finally block removes the variables created for one call from the session.
 */
using Oracle.Tools.Shared.Stackparser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    using Token = Oracle.Tools.Shared.Stackparser.Token;
    internal class OracleSQLPlusExecuteCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// Cached keyword pattern; it stays null until KeywordRegex is first read.
        /// </summary>
        private static string _KeywordRegex;
        private const string BEGINING_OF_ARGUMENTLIST = "(";
        private const string END_OF_ARGUMENT = ",";
        private const string END_OF_ARGUMENTLIST = ")";
        private const string DOT = ".";
        private const string NEGATIVE_SIGN = "-";
        private const string BIND_VARIABLE_INDICATOR = ":";

        internal static string Keyword
        {
            get
            {
                return "EXEC[UTE]";
            }
        }

        /// <summary>
        /// Builds the keyword pattern on first read and caches it, rebuilding it whenever the
        /// cached value is empty. EXEC_COMMAND_REGEX copies the value when the type initializes, so
        /// a later set does not change the compiled regularExpression.
        /// </summary>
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
            return OracleSQLPlusExecuteCommand.KeywordRegex;
        }

        /// <summary>
        /// Keyword pattern followed by an optional group made of whitespace and the rest of the
        /// text as cmdarg. IgnorePatternWhitespace makes the spaces and line breaks inside this
        /// pattern insignificant, and Singleline lets cmdarg span several lines.
        /// </summary>
        private static string EXEC_COMMAND_REGEX = OracleSQLPlusExecuteCommand.KeywordRegex + @"  ([\s]+
                                              (?<cmdarg>.*)
                                              )?";

        /// <summary>
        /// Compiled once for the type; matching ignores case and culture.
        /// </summary>
        private static Regex regularExpression =
             new Regex(EXEC_COMMAND_REGEX,
               RegexOptions.IgnoreCase |
               RegexOptions.Multiline |
               RegexOptions.Compiled |
               RegexOptions.Singleline |
               RegexOptions.IgnorePatternWhitespace |
               RegexOptions.CultureInvariant);

        /// <summary>
        /// Throws EXECUTE_COMMAND_SYNTAX_ERROR when nothing follows the keyword. The returned
        /// container wraps only the result of the last executed command, because each executor
        /// result replaces the previous one.
        /// </summary>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            OracleSQLPlusIResultContainer sqlPlusContainer = null;
            // Declared outside the try so that the finally block can remove whatever variables
            // were created, even if a later step throws.
            List<Tuple<string, List<LexerToken>, OracleSQLPlusBindVariable>> createdBindVariables = null;

            try
            {
                string parsedContent = Parse(OracleSQLPlusHelper.RemoveContinuationChar(command.ModifiedSQL));
                if (!string.IsNullOrEmpty(parsedContent))
                {
                    var tokens = LexerToken.parse(parsedContent, false, true);
                    // determine if there are literals in the parameters to make into bind variables
                    var commandArgumentproperties = UnsecuredProcedureCall(tokens, parsedContent);
                    var modifiedContent = parsedContent;
                    var doModify = commandArgumentproperties.Item1;
                    var literalParams = commandArgumentproperties.Item2;
                    // Literals are replaced only when a '(' was found among the call's leading
                    // tokens. For example, with no ExecVar1 defined yet, 'proc(5)' becomes
                    // 'proc(:ExecVar1)' and ExecVar1 holds 5 as a NUMBER.
                    if (doModify && literalParams.Count > 0)
                    { // if so, define them as shell variables
                        createdBindVariables = MakeBindVariables(session, literalParams, command);
                        modifiedContent = ReplaceLiteralParameters(modifiedContent, createdBindVariables);
                    }
                    // validate connection if there is a call to database
                    OracleSQLPlusHelper.ValidateConnection(session);

                    // wrap in a 'BEGIN END;' block if neccessary
                    var formattedArg = FormatCommandArgument(modifiedContent);

                    // get the sqlstmnt (begin end) and parse it with our OracleSQLPlusScriptParse(ON DEMAND - Parse wraps parser in iScriptParser)
                    OracleSQLPlusIScriptParser scriptParser = new OracleSQLPlusScriptParser(formattedArg, session, WorkingMode.ParseAndExecute, ScriptSourceType.Text);
                    var listOfCommands = scriptParser.Parse(formattedArg); // just a single begin end; command, but this is the general interface of parsing & executing commands

                    // execute the parsed commands
                    OracleSQLPlusIResultContainer implicitResultSet = new OracleSQLPlusResultContainer();
                    // Commands without an executor are skipped; if no executor runs,
                    // implicitResultSet stays the empty container created above.
                    foreach (OracleSQLPlusISQLCommand cmd in listOfCommands)
                    {
                        OracleSQLPlusStatementExecutor cmdHandler = OracleSQLPlusHelper.GetExecutor(cmd, session);
                        if (cmdHandler != null)
                            implicitResultSet = cmdHandler.Execute();
                    }

                    // assemble the sqlplusContainer (cmdexec got executed irrespective of success/error)
                    sqlPlusContainer = new OracleSQLPlusResultContainer(OracleSQLPlusConstants.ANONYMOUSPL_SQL_OUTPUT);
                    sqlPlusContainer.SetImplictResultSet(implicitResultSet);
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.EXECUTE_COMMAND_SYNTAX_ERROR, null);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs whether execution succeeded or threw; createdBindVariables is null when no
                // literals were replaced.
                ClearBindVariables(createdBindVariables, session);
            }
            return sqlPlusContainer;
        }

        /// <summary>
        /// Removes each created variable from the session by its name; a null list means nothing
        /// was created.
        /// </summary>
        private void ClearBindVariables(List<Tuple<string, List<LexerToken>, OracleSQLPlusBindVariable>> variables, OracleSQLPlusSession session)
        {
            if (variables != null){
                foreach (var bindVar in variables)
                {
                    string varName = bindVar.Item1;
                    session.RemoveBindVariable(varName);
                }
            }
        }

        /// <summary>
        /// Rebuilds the argument text, replacing each literal's token span with ':' plus its
        /// variable name. The list must be in ascending, non-overlapping source order, as
        /// UnsecuredProcedureCall produces it, because runningIndex only moves forward. Trace for
        /// 'p(5)' with the literal token at begin 2, end 3: Substring(0, 2) copies 'p(',
        /// ':ExecVar1' is appended, copying resumes at 3 and appends ')', giving 'p(:ExecVar1)'.
        /// </summary>
        private string ReplaceLiteralParameters(string inputCommandArg, List<Tuple<string, List<LexerToken>, OracleSQLPlusBindVariable>> variableSet)
        {

            // append the modified command
            StringBuilder modifiedText = new StringBuilder();
            int runningIndex = 0;
            foreach (var variable in variableSet)
            {
                var variableName = variable.Item1;
                var tokens = variable.Item2;
                // The copy length startOfVariable - runningIndex + 1 takes everything from
                // runningIndex up to just before the literal's first token.
                int startOfVariable = tokens[0].begin - 1;
                var textToCopy = inputCommandArg.Substring(runningIndex, startOfVariable - runningIndex + 1);
                modifiedText.Append(textToCopy);
                modifiedText.Append(BIND_VARIABLE_INDICATOR + variable.Item1);
                // Skips the literal's own text by resuming at the end of its last token.
                runningIndex = tokens[tokens.Count -1].end; 
            }
            var remainingContent = inputCommandArg.Substring(runningIndex);
            modifiedText.Append(remainingContent);
            return modifiedText.ToString();
        }

        /// <summary>
        /// Creates one session bind variable per literal group and returns name, tokens and
        /// variable in the same order, which ReplaceLiteralParameters relies on.
        /// </summary>
        private List<Tuple<string, List<LexerToken>, OracleSQLPlusBindVariable>> MakeBindVariables(OracleSQLPlusSession session, List<List<LexerToken>> literalParamList, OracleSQLPlusISQLCommand command)
        {
            var createdVariables = new List<Tuple<string, List<LexerToken>, OracleSQLPlusBindVariable>>();
            // Names start at ExecVar1; the counter is not advanced after a name is taken, so the
            // next literal's search relies on IsBindVariableDefined seeing the variable stored
            // just before.
            int runningIndex = 1;
            
            for (int i = 0; i < literalParamList.Count; i++)
            {
                var tokens = literalParamList[i];
                var type = "VARCHAR2";
                var tryAgain = true;
                string varName = string.Empty;
                
                // Takes the first ExecVarN not yet defined in the session; if ExecVar1 and
                // ExecVar2 already exist, the first literal gets ExecVar3.
                while (tryAgain)
                {
                    varName = "ExecVar" + runningIndex.ToString();
                    
                    if (!session.IsBindVariableDefined(varName)) 
                    { 
                        break; 
                    }
                    else runningIndex++;
                }

                // A group starting with digits or an operator such as '-' is typed NUMBER;
                // anything else, such as a quoted string, stays VARCHAR2.
                if (tokens[0].type == Token.DIGITS || tokens[0].type == Token.OPERATION)
                {
                    type = "NUMBER";
                }
                

                var bindVar = new OracleSQLPlusBindVariable(session, varName, type, command, 0, VariableLengthSemantics.None);
                // Token texts are joined without separators, so '-', '3', '.', '5' give '-3.5'.
                var value = string.Join(string.Empty, tokens.Select(item => item.content));
                // Only non-blank VARCHAR2 values go through RemoveQuotesFromStringIfQuoted; NUMBER
                // values are stored exactly as joined.
                if (type == "VARCHAR2" && !string.IsNullOrWhiteSpace(value))
                {
                    value = OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(value);
                }

                bindVar.Value = value;
                session.BindVariableManager.SetVariableValue(bindVar);
                createdVariables.Add(new Tuple<string, List<LexerToken>, OracleSQLPlusBindVariable>(varName, tokens, bindVar));
            }

            return createdVariables;
        }

        /// <summary>
        /// Returns whether the argument starts as a call with an argument list, together with the
        /// literal token groups found after its '('. For 'pkg.proc('a', -3.5, x)', 'a' forms one
        /// group and '-', '3', '.', '5' form a second, while the identifier x and the separators
        /// form none.
        /// </summary>
        private Tuple<bool, List<List<LexerToken>>> UnsecuredProcedureCall(List<LexerToken> tokens, string commandArgument)
        {
            bool doModify = false;
            var literalParamList = new List<List<LexerToken>>();
            var literalListParams = new List<LexerToken>();
            int i = 0;

            // lets find the '(' of the list of arguments
            for (i = 0; i < tokens.Count; i++)
            {
                // on first encounter of token before '(' - we stop looking for '(', and return a value stating, '(' was not used at all
                var token = tokens[i];
                // Only identifiers, quoted strings, '.' and '(' may come before the argument list;
                // the first other token ends the search with doModify false, and the argument then
                // runs unchanged.
                if (token.type != Token.IDENTIFIER && token.type != Token.DQUOTED_STRING &&
                    token.type != Token.QUOTED_STRING &&
                    !(token.type == Token.OPERATION && token.content == ".") &&
                    !(token.type == Token.OPERATION && token.content == "("))
                {
                    break;
                }

                // if we did find '(' we can continue to look for parameters that can be converted to bind variables
                if (token.type == Token.OPERATION && token.content == "(")
                {
                    doModify = true;
                    break;
                }
            }

            if (doModify)
            {
                // Scanning goes on to the last token, not just to the matching ')', so literals
                // after the argument list are collected too.
                i++; // move past the '(', 
                for (; i < tokens.Count; i++)
                {
                    int prevIndex = i - 1;
                    LexerToken previousToken = null;
                    // previousToken stays null when the previous index is 0, that is when '(' is
                    // the first token.
                    if (prevIndex > 0)
                    {
                        previousToken = tokens[prevIndex];
                    }
                    
                    var currentToken = tokens[i];
                    
                    int nextIndex = i + 1;
                    LexerToken nextToken = null;
                    if (nextIndex < tokens.Count)
                    {
                        nextToken = tokens[nextIndex];
                    }

                    switch (GetOperation(previousToken, currentToken, nextToken))
                    {
                        // A token that is not part of a literal discards any partly collected
                        // group.
                        case Operation.DontDoAnyThing:
                            literalListParams = new List<LexerToken>();
                            continue;
                        // Closes the current group with this token and stores it.
                        case Operation.MakeBindVariable:
                            literalListParams.Add(currentToken);
                            if (literalListParams.Count > 0)
                            {
                                literalParamList.Add(literalListParams);
                                literalListParams = new List<LexerToken>();
                            }
                            break;
                        // Keeps collecting a sign, integer digits or a decimal point until a later
                        // token closes the group.
                        case Operation.AddToBindVariableTokenList:
                            literalListParams.Add(currentToken);
                            break;
                    }
                }
            }
            var commandArgproperty = new Tuple<bool, List<List<LexerToken>>>(doModify, literalParamList);
            return commandArgproperty;
        }

        /// <summary>
        /// Classifies one token from its neighbours: quoted strings and digit runs end a literal,
        /// while a '-' after '(' or ',' and a '.' next to digits extend it. Quoted strings followed
        /// by '(' and token types without a case, such as identifiers, are left alone.
        /// </summary>
        private Operation GetOperation(LexerToken previousToken, LexerToken currentToken, LexerToken nextToken)
        {
            Operation op = Operation.DontDoAnyThing;

            switch (currentToken.type)
            {
                case Token.QUOTED_STRING:
                    if (nextToken != null && nextToken.content == "(")
                    {
                        op = Operation.DontDoAnyThing;
                    }
                    else
                    {
                        op = Operation.MakeBindVariable;
                    }
                    break;
                case Token.DIGITS:
                    // Digits followed by '.' are the integer part of a decimal and wait for the
                    // fraction; all other digits close the group.
                    if (nextToken != null && nextToken.content == ".")
                    {
                        op = Operation.AddToBindVariableTokenList;
                    }
                    else if (previousToken != null && previousToken.content == ".")
                    {
                        op = Operation.MakeBindVariable;
                    }
                    else
                    {
                        op = Operation.MakeBindVariable;
                    }
                    break;
                case Token.OPERATION:
                    // A '.' that touches no digits falls through to the checks below and ends as
                    // DontDoAnyThing.
                    if (currentToken.content == ".")
                    {
                        if ((previousToken != null && previousToken.type == Token.DIGITS)
                            || (nextToken != null && nextToken.type == Token.DIGITS))
                        {
                            op = Operation.AddToBindVariableTokenList;
                            break;
                        }
                    }
                        // A '-' counts as a sign only directly after '(' or ','; in 'f(-1)' it
                        // joins the group with 1.
                        if (currentToken.content == "-" && previousToken != null)
                    {
                        if(previousToken.content == "(" || previousToken.content == ",")
                        {
                            op = Operation.AddToBindVariableTokenList;
                            break;
                        }
                    }
                    op = Operation.DontDoAnyThing;
                    break;
            }
            return op;
        }

        /// <summary>
        /// Wraps the argument as 'BEGIN &lt;argument&gt; END;' unless some token's content equals
        /// 'BEGIN', using an exact string comparison. For example, 'proc(1)' becomes 'BEGIN
        /// proc(1); END;'.
        /// </summary>
        private string FormatCommandArgument(string argument)
        {
            string formattedArgument = argument;

            // determine the execute command arg format
            // if the command argument does not already contain a BEGIN, wrap it in the 
            // BEGIN
            //      <SQL_STMT>
            // END;
            // construct
            bool isPL = false;
            var commandTokens = LexerToken.parse(argument, false);
            foreach (var token in commandTokens)
            {
                if (token.content == "BEGIN")
                {
                    isPL = true;
                    break;
                }
            }


            if (!isPL)
            {
                // check if the sql_stmt has a semi colon at its end
                if (commandTokens[commandTokens.Count - 1].content.ToUpperInvariant() != ";")
                {
                    // The ';' is added only when the last token is not one already, so the
                    // statement is terminated inside the block.
                    argument = argument + ";";
                }

                formattedArgument = string.Format("BEGIN {0} END;", argument);


            }
            return formattedArgument;
        }

        // Example of arg value broken down in Groups with value of a Group displayed in [] brackets
        // [SELECT my_owner.my_function(2, :b) FROM DUAL]
        // Group 0 - Entire match
        // Group 1 - cmdarg [SELECT my_owner.my_function(2, :b) FROM DUAL]
        // The system views the Command as Group[0].Value and the cmdarg as Group[1].Value
        private static string Parse(string commandText)
        {
            // Returns the cmdarg group, or an empty string when the pattern does not match or
            // nothing follows the keyword; Execute treats empty as a syntax error.
            string cmdArgument = string.Empty;
            var match = OracleSQLPlusExecuteCommand.regularExpression.Match(commandText);
            if (match != null && match.Success)
            {
                cmdArgument = match.Groups["cmdarg"].Value;
            }
            return cmdArgument;

        }

        /// <summary>
        /// Result of GetOperation for one token, telling UnsecuredProcedureCall whether to drop,
        /// close or extend the current literal group.
        /// </summary>
        private enum Operation
        {
            DontDoAnyThing, 
            MakeBindVariable, 
            AddToBindVariableTokenList
        }
    }
}
