/*
 * Handles the SHOW command of a SQL*Plus-style interpreter. Parse walks the text after the SHOW
 * keyword and turns each option into a tuple tagged ALL, USER, EDITION, ERRORS or SYSTEM_VARIABLE.
 * Execute resolves each tuple against the session and packs the result into one payload: a list of
 * system variables and the last error tuple. For a bare SHOW ERRORS, FetchErrors recovers the
 * object type, schema and name from the session's most recently created or altered object with
 * compile errors. It tries the Java source parser first and then ParseCreate or ParseAlter.
 * PreProcessName normalizes the names before CodeObjectUtilities.FetchErrors is called.
 */
using Oracle.Tools.Shared.DataModel;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    class OracleSQLPlusShowCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// With IgnorePatternWhitespace the literal space after the compile group is ignored, so
        /// this matches COMPILE, optional whitespace and DEBUG, then an optional PACKAGE,
        /// SPECIFICATION or BODY unit. ParseAlter uses it to tell whether an ALTER PACKAGE or ALTER
        /// TYPE statement recompiles the body.
        /// </summary>
        internal const string compileBodyParsingRegex = @"(?<compiling>(compile)) \s*(debug)?\s*(?<compileUnit>((PACKAGE)|(SPECIFICATION)|(BODY)))?";

        /// <summary>
        /// The keyword regex
        /// </summary>
        private static string _KeywordRegex;

        /// <summary>
        /// Built once in the static constructor and shared by every ParseAlter call, so the
        /// compiled pattern is not rebuilt per command.
        /// </summary>
        private static Regex compileBodyParsing;

        private static Regex regex;

        /// <summary>
        /// C# runs the static field initializers, including SHOW_COMMAND_REGEX, before this body,
        /// so the pattern string is already set when regex is constructed here.
        /// </summary>
        static OracleSQLPlusShowCommand()
        {
            compileBodyParsing = new Regex(
compileBodyParsingRegex,
RegexOptions.Multiline
| RegexOptions.CultureInvariant
| RegexOptions.Compiled
| RegexOptions.IgnoreCase
| RegexOptions.IgnorePatternWhitespace
| RegexOptions.Singleline
);

            regex = new Regex(
SHOW_COMMAND_REGEX,
RegexOptions.Multiline
| RegexOptions.IgnoreCase
| RegexOptions.IgnorePatternWhitespace
);
        }

        /// <summary>
        /// The pattern is the SHOW keyword followed by one or more options that must run to the end
        /// of the text. An option is ALL, USER, any other word (a system variable), or ERR/ERRORS
        /// with an optional object type and an optional [schema.]object. Names may be quoted or
        /// bare words made of \w, $ and #. IgnorePatternWhitespace makes the literal spaces inside
        /// the pattern insignificant.
        /// </summary>
        private static string SHOW_COMMAND_REGEX = KeywordRegex + @"[\s]*
((?<commandArgs>(
(?<isAll>(ALL))|
((?<errors>( (?<=\s)(ERR(ORS)? )))(([\s]*$)|([\s]+))((?<objectType>(FUNCTION)
|(PROCEDURE)
|(PACKAGE[\s]+(BODY)?)
|(PACKAGE)
|(TRIGGER)
|(VIEW)
|(TYPE[\s]+(BODY)?)
|(TYPE)
|(DIMENSION)
|(JAVA[\s]+SOURCE)
|(JAVA[\s]+CLASS)))?[\s]*
(((((?<schema>([""'][^\""']+[""'])|([\w_\$#]+))) \s*\. \s*((?<object>([""'][^\""']+[""'])|([\w_\$#]+))(?=(($)|(\s+))))) | ((?<object>([""'][^\""']+[""'])|([\w_\$#]+))(?=(($)|(\s+))))))?)|
(?<isUser>(USER))|(?<systemVariable>(\w+))))+\s*)+(\s*$)";

        /// <summary>
        /// The keatword
        /// </summary>
        internal static string Keyword => "SHO[W]";

        /// <summary>
        /// Gets the keyword regex.
        /// </summary>
        /// <value>
        /// The keyword regex.
        /// </value>
        private static string KeywordRegex
        {
            get
            {
                // Built lazily from Keyword, and an empty value also triggers a rebuild. During
                // static initialization _KeywordRegex is still null, so the first read from
                // SHOW_COMMAND_REGEX generates it.
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusShowCommand.Keyword);
                }

                return _KeywordRegex;
            }

            // Assigning null or an empty string does not leave the property empty: the next read
            // regenerates the default pattern.
            set => _KeywordRegex = value;
        }

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="iSQLCommand">The command.</param>
        /// <param name="sQLPLUSSession">The session.</param>
        /// <returns></returns>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // The same variable slot is reused by several branches; only the entries added to
            // varibles reach the payload.
            OracleSQLPlusISystemVariable variable = null;
            var varibles = new List<Tuple<string, OracleSQLPlusISystemVariable>>();
            Tuple<List<Error>, string, string, string> errorTuple = null;

            // Continuation characters are stripped before parsing. Tuples are handled in command
            // order, so the output order follows the order of the options, e.g. SHOW USER EDITION
            // lists USER before EDITION.
            foreach (var item in Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL)))
            {
                if (String.Equals(item.Item1, "ALL", StringComparison.OrdinalIgnoreCase))
                {
                    // The current user is appended to the session's system variables so that ALL
                    // also shows USER. The combined list is then sorted case-insensitively by
                    // ToString.
                    variable = sQLPLUSSession.User;
                    var systemVaribles = sQLPLUSSession.GetSystemVariables();
                    systemVaribles.Add(variable);
                    systemVaribles.Sort(delegate (OracleSQLPlusISystemVariable x, OracleSQLPlusISystemVariable y)
                      {
                          return string.Compare(x.ToString(), y.ToString(), true);
                      });

                    foreach (var systemVarible in systemVaribles)
                    {
                        // Only variables flagged ShowSupported are listed; the rest are skipped
                        // silently under ALL.
                        if (systemVarible.ShowSupported)
                        {
                            varibles.Add(new Tuple<string, OracleSQLPlusISystemVariable>(systemVarible.Name, systemVarible));
                        }
                    }
                }
                else if (String.Equals(item.Item1, "ERRORS", StringComparison.OrdinalIgnoreCase))
                {
                    // FetchErrors returns five items, but the xmlType flag is dropped when this
                    // four-item tuple is built. A later ERRORS option overwrites an earlier one,
                    // so only the last survives.
                    var tempErrorTuple = FetchErrors(sQLPLUSSession, item.Item2, item.Item3, item.Item4);
                    errorTuple = new Tuple<List<Error>, string, string, string>(tempErrorTuple.Item1, tempErrorTuple.Item2, tempErrorTuple.Item3, tempErrorTuple.Item4);
                }
                else if (String.Equals(item.Item1, "USER", StringComparison.OrdinalIgnoreCase))
                {
                    variable = sQLPLUSSession.User;
                    varibles.Add(new Tuple<string, OracleSQLPlusISystemVariable>(variable.Name, variable));
                }
                else if (String.Equals(item.Item1, "EDITION", StringComparison.OrdinalIgnoreCase))
                {
                    // EDITION needs a live connection, unlike USER, which is read straight from
                    // the session.
                    OracleSQLPlusHelper.ValidateConnection(sQLPLUSSession);
                    variable = sQLPLUSSession.Edition;
                    varibles.Add(new Tuple<string, OracleSQLPlusISystemVariable>(variable.Name, variable));
                }
                else
                {
                    // For SYSTEM_VARIABLE tuples, Item2 carries the option name as typed. An
                    // unknown or non-showable name throws and aborts the whole command, so nothing
                    // from earlier options is returned.
                    variable = sQLPLUSSession.GetSystemVariable(item.Item2);

                    if (variable != null && variable.ShowSupported)
                    {
                        varibles.Add(new Tuple<string, OracleSQLPlusISystemVariable>(item.Item2, variable));
                    }
                    else
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_OPTION, "SHOW", item.Item2);
                    }
                }
            }

            // The payload pairs the variable list with the error tuple. The error tuple is null
            // when no ERRORS option was given.
            return new OracleSQLPlusResultContainer(iSQLCommand) { Wrap = true, Payload = new Tuple<List<Tuple<string, OracleSQLPlusISystemVariable>>, Tuple<List<Error>, string, string, string>>(varibles, errorTuple) };
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// Fetches the errors.
        /// </summary>
        /// <param name="sQLPLUSSession">The session.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="objectName">Name of the object.</param>
        /// <returns></returns>
        internal static Tuple<List<Error>, string, string, string, bool> FetchErrors(OracleSQLPlusSession sQLPLUSSession, string objectType, string schemaName, string objectName)
        {
            // The connection is validated before any parsing, so SHOW ERRORS fails early when
            // there is no connection.
            OracleSQLPlusHelper.ValidateConnection(sQLPLUSSession);

            // True only when the user named no object at all. A bare SHOW ERRORS from Parse passes
            // three empty strings.
            bool showAll = IsShowAllErrors(objectType, schemaName, objectName);

            bool xmlType = false;

            // Without a recorded object with compile errors, the three values stay empty and
            // showAll is passed on unchanged.
            if (showAll && sQLPLUSSession.RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS != null)
            {
                Tuple<string, string, string> parsedValues = null;

                // Item3 of the Java source/resource parse is the object name. A non-empty name
                // means that parse succeeded and its values are used as they are.
                parsedValues = OracleSQLPlusScriptParser.ParseJavaSourceOrResource(sQLPLUSSession.RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS.CommandText.Trim());

                objectName = parsedValues.Item3;

                if (string.IsNullOrEmpty(objectName))
                {
                    // The fallback is chosen by the leading keyword of the recorded statement
                    // text, ignoring case.
                    if (sQLPLUSSession.RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS.CommandText.Trim().StartsWith("CREATE", StringComparison.OrdinalIgnoreCase))
                    {
                        // xmlType is set on every CREATE fallback and is returned as the fifth
                        // tuple item.
                        xmlType = true;
                        parsedValues = ParseCreate(sQLPLUSSession.RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS.CommandText);
                    }
                    else if (sQLPLUSSession.RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS.CommandText.Trim().StartsWith("ALTER", StringComparison.OrdinalIgnoreCase))
                    {
                        parsedValues = ParseAlter(sQLPLUSSession.RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS.CommandText);
                    }
                    else
                    {
                        // Neither CREATE nor ALTER: the three values are cleared, so the error
                        // query runs with empty identity fields.
                        parsedValues = new Tuple<string, string, string>(string.Empty, string.Empty, string.Empty);
                    }
                }

                // The parsed triple replaces whatever type, schema and name the caller passed.
                objectType = parsedValues.Item1;
                schemaName = parsedValues.Item2;
                objectName = parsedValues.Item3;
            }

            // Normalization only runs when both type and name are known. With either one missing
            // the values go to the query as they are.
            if (!string.IsNullOrEmpty(objectType) && !string.IsNullOrEmpty(objectName))
            {
                if (string.IsNullOrEmpty(schemaName))
                {
                    // An unqualified object defaults to the connected user's schema, e.g. SHOW
                    // ERRORS PROCEDURE p as user hr looks in schema hr.
                    schemaName = sQLPLUSSession.User.Value;
                }
                else
                {
                    schemaName = PreProcessName(schemaName);
                }

                // PreProcessName strips quotes and uppercases unquoted names, e.g. hr.pkg becomes
                // HR and PKG, while "MyPkg" keeps its case.
                objectName = PreProcessName(objectName);
                objectType = PreProcessName(objectType);

                // Tabs become spaces, e.g. PACKAGE<tab>BODY becomes PACKAGE BODY.
                objectType = OracleSQLPlusHelper.ReplaceTabWithSpace(objectType);
                schemaName = OracleSQLPlusHelper.ReplaceTabWithSpace(schemaName);
                objectName = OracleSQLPlusHelper.ReplaceTabWithSpace(objectName);
            }

            // Returns the fetched errors together with the resolved type, schema, name and xmlType
            // flag, so callers can report which object the errors belong to.
            return new Tuple<List<Error>, string, string, string, bool>(CodeObjectUtilities.FetchErrors(sQLPLUSSession.UilConn, sQLPLUSSession.Provider, objectName, objectType, schemaName, showAll), objectType, schemaName, objectName, xmlType);
        }

        /// <summary>
        /// Determines whether the input is to show all errors.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="objectName">Name of the object.</param>
        /// <returns>
        ///   <c>true</c> if input is to show all errors otherwise <c>false</c>.
        /// </returns>
        private static bool IsShowAllErrors(string objectType, string schemaName, string objectName)
        {
            // Null and empty count alike, so this is true only when all three parts are missing.
            return string.IsNullOrEmpty(objectType) && string.IsNullOrEmpty(schemaName) && string.IsNullOrEmpty(objectName);
        }

        /// <summary>
        /// Parses the specified command text.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns></returns>
        private static List<Tuple<string, string, string, string>> Parse(string commandText)
        {
            // These three values persist across loop iterations. A bare ERRORS option records
            // whatever they hold at that point, which is empty unless an earlier ERRORS option set
            // them.
            string objectType = string.Empty;
            string schemaName = string.Empty;
            string objectName = string.Empty;
            var errorTuples = new List<Tuple<string, string, string, string>>();
            // The keyword must end at a word boundary. If it does not match, the method returns an
            // empty list and Execute does nothing.
            var m = OracleSQLPlusHelper.Match(OracleSQLPlusHelper.GenerateShortCutRegex(Keyword) + @"\b", commandText);
            if (m != null && m.Success)
            {
                bool loop = true;
                bool noMoreToLoop = false;

                // Scanning starts right after the matched keyword.
                var tempIndex = m.Index + m.Length;

                // Each pass consumes one option. The loop ends when the index reaches the end of
                // the remaining text or when an exception is thrown.
                while (loop && !noMoreToLoop)
                {
                    while (tempIndex < commandText.Length && OracleSQLPlusHelper.IsCharWordSeprator(commandText[tempIndex]))
                    {
                        tempIndex++;
                    }

                    // The text is cut at each step, so indices from GetFirstStringToken are
                    // relative to the shortened string and tempIndex is re-based with it.
                    commandText = commandText.Substring(tempIndex);

                    // Item1 is the token text and Item2 is the index just past it in the current
                    // commandText.
                    var stringTokenTitbble = OracleSQLPlusHelper.GetFirstStringToken(commandText);
                    var optionName = stringTokenTitbble.Item1;

                    // ALL, USER and EDITION are stored uppercased so that Execute's comparisons
                    // match regardless of how they were typed.
                    if (String.Equals("ALL", optionName, StringComparison.OrdinalIgnoreCase) || String.Equals("USER", optionName, StringComparison.OrdinalIgnoreCase) || String.Equals("EDITION", optionName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Add to tuple.
                        errorTuples.Add(new Tuple<string, string, string, string>(optionName.ToUpperInvariant(), null, null, null));
                        tempIndex = stringTokenTitbble.Item2;

                        loop = true;
                    }
                    else if (OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex("ERR[ORS]"), optionName))
                    {
                        // Nothing follows ERRORS, so this records a bare ERRORS with the current
                        // values and Execute shows all errors.
                        if (commandText.Substring(stringTokenTitbble.Item2).Trim().Length == 0)
                        {
                            // Add to tuple.
                            errorTuples.Add(new Tuple<string, string, string, string>("ERRORS", objectType, schemaName, objectName));
                            tempIndex = stringTokenTitbble.Item2;

                            loop = true;
                        }
                        else
                        {
                            // Any text after ERRORS is treated as an object specification. For
                            // example, SHOW ERRORS USER fails the object-type match and throws the
                            // usage error.
                            tempIndex = stringTokenTitbble.Item2;

                            while (tempIndex < commandText.Length && OracleSQLPlusHelper.IsCharWordSeprator(commandText[tempIndex]))
                            {
                                tempIndex++;
                            }

                            commandText = commandText.Substring(tempIndex);

                            // The object type must start the remaining text; otherwise the else
                            // branch raises SHOW_ERROR_USAGE.
                            var objectMatch = OracleSQLPlusHelper.Match(
                                    @"^" + "((?<objectType>(FUNCTION)\r\n|(PROCEDURE)\r\n|(PACKAGE[\\s]+(BODY)?)\r\n|(PACKAGE)\r\n|(TRIGGER)\r\n|(VIEW)\r\n|(TYPE[\\s]+(BODY)?)\r\n|(TYPE)\r\n|(DIMENSION)\r\n|(JAVA[\\s]+SOURCE)\r\n|(JAVA[\\s]+CLASS)))",
                                    commandText
                                );

                            if (objectMatch.Success)
                            {
                                objectType = objectMatch.Groups["objectType"].Value;

                                // A two-word type is rebuilt from its first two parts joined by a
                                // single space, so extra whitespace between PACKAGE and BODY
                                // collapses.
                                if (OracleSQLPlusHelper.Split(objectType).Length > 1)
                                {
                                    objectType = OracleSQLPlusHelper.Split(objectType)[0] + OracleSQLPlusConstants.SPACE + OracleSQLPlusHelper.Split(objectType)[1];
                                }

                                objectType = objectType.ToUpperInvariant();

                                // The match is anchored at the start, so Index is 0 and this skips
                                // exactly the type text plus any separators after it.
                                tempIndex = objectMatch.Index + objectMatch.Length;
                                while (tempIndex < commandText.Length && OracleSQLPlusHelper.IsCharWordSeprator(commandText[tempIndex]))
                                {
                                    tempIndex++;
                                }

                                commandText = commandText.Substring(tempIndex);

                                var tempTuple = OracleSQLPlusHelper.GetFirstStringToken(commandText);

                                // Names with a leading or trailing dot, or too many dots, are
                                // rejected before the schema is split off.
                                if (!ValidateDatabaseObjectName(tempTuple.Item1))
                                {
                                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.OBJECT_IS_INVALID_IT_MAY_NOT_BE_DESCRIBED, tempTuple.Item1);
                                }
                                else
                                {
                                    OracleSQLPlusHelper.GetSchemaAndTableName(tempTuple.Item1, out schemaName, out objectName);

                                    // A schema with no object name, as the split returns it, is a
                                    // usage error.
                                    if (string.IsNullOrEmpty(objectName))
                                    {
                                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SHOW_ERROR_USAGE, null);
                                    }
                                }

                                // Any text left after the name throws, so an ERRORS option with an
                                // object must be the last option, e.g. SHOW ERRORS PROCEDURE p
                                // USER fails.
                                if (tempTuple.Item2 < commandText.Length && (commandText.Substring(tempTuple.Item2).Length > 0))
                                {
                                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SHOW_ERROR_USAGE, null);
                                }

                                // This point is only reached when the token ended at or past the
                                // end of the text, so the end check below stops the loop.
                                tempIndex = tempTuple.Item2;

                                // Add to tuple.
                                errorTuples.Add(new Tuple<string, string, string, string>("ERRORS", objectType, schemaName, objectName));
                                loop = true;
                            }
                            else
                            {
                                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SHOW_ERROR_USAGE, null);
                            }
                        }
                    }
                    else
                    {
                        // Add to tuple.
                        errorTuples.Add(new Tuple<string, string, string, string>("SYSTEM_VARIABLE", optionName, null, null));
                        tempIndex = stringTokenTitbble.Item2;
                        loop = true;
                    }

                    // Compared against the shortened commandText, since tempIndex is relative to
                    // it.
                    if (tempIndex >= commandText.Length)
                    {
                        noMoreToLoop = true;
                    }
                }
            }

            return errorTuples;
        }

        /// <summary>
        /// Validates the name of the database object.
        /// </summary>
        /// <param name="databseObjectName">Name of the databse object.</param>
        /// <returns></returns>
        private static bool ValidateDatabaseObjectName(string databseObjectName)
        {
            var ret = true;

            // A dot at either end leaves an empty schema or object part, so the name is invalid.
            if (databseObjectName.StartsWith(@".") || databseObjectName.EndsWith(@"."))
            {
                ret = false;
            }
            else
            {
                var firstDotIndex = databseObjectName.IndexOf(@".");

                if (firstDotIndex != -1)
                {
                    // For quoted names, each dot is padded with spaces before the tokens are
                    // counted. More than three tokens fails the name, so only one qualifying dot
                    // is allowed.
                    if (OracleSQLPlusHelper.IsQuoted(databseObjectName))
                    {
                        // Quoted database object name cant have more than one dot...
                        if (OracleSQLPlusHelper.GetTokens(databseObjectName.Replace(@".", @" . ")).Count > 3)
                        {
                            ret = false;
                        }
                    }
                    else
                    {
                        var tempString = databseObjectName.Substring(0, firstDotIndex);
                        tempString = databseObjectName.Substring(firstDotIndex + 1);

                        // For unquoted names, a second dot after the first one fails the name,
                        // e.g. a.b.c is rejected while a.b passes.
                        if (!OracleSQLPlusHelper.IsQuoted(databseObjectName) && tempString.Contains(@"."))
                        {
                            ret = false;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Parses the alter.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns></returns>
        private static Tuple<string, string, string> ParseAlter(string commandText)
        {
            // Comments are removed first so they cannot sit between ALTER and the object type and
            // break the match.
            commandText = OracleSQLPlusHelper.RemoveComments(commandText);
            var objectType = string.Empty;
            var schemaName = string.Empty;
            var objectName = string.Empty;

            // The regex is built on every call. Longer alternatives such as PACKAGE\s+BODY come
            // before PACKAGE, so ALTER PACKAGE BODY pkg captures both words. ALTER PACKAGE pkg
            // COMPILE BODY falls through to PACKAGE and is handled below.
            Regex altetRx = new Regex(

            string.Format(
                    @"ALTER(\s+)?(?<{1}>({0}))(\s+)",
                    "(CLUSTER)|" +
                              @"(CONTEXT)|" +
                              @"(CONTROLFILE)|" +
                              @"((SHARED\s+)?(PUBLIC\s+)?DATABASE\s+LINK)|" +
                              @"(DATABASE)|" +
                              @"(DIMENSION)|" +
                              @"(DIRECTORY)|" +
                              @"(DISKGROUP)|" +
                              @"(FUNCTION)|" +
                              @"(INDEXTYPE)|" +
                              @"((((UNIQUE)|(BITMAP))\s+)?INDEX)|" +
                              @"((AND\s+((RESOLVE)|(COMPILE))\s+)?(NOFORCE\s+)?JAVA)|" +
                              @"(LIBRARY)|" +
                              @"(MATERIALIZED\s+VIEW\s+LOG)|" +
                              @"(MATERIALIZED\s+VIEW)|" +
                              @"(NOFORCE\s+VIEW)|" +
                              @"(OPERATOR)|" +
                              @"((((PUBLIC)|(PRIVATE))\s+)?OUTLINE)|" +
                              @"(PACKAGE\s+BODY)|" +
                              @"(PACKAGE)|" +
                              @"(PFILE)|" +
                              @"(PROCEDURE)|" +
                              @"(PROFILE)|" +
                              @"(RESTORE\s+POINT)|" +
                              @"(ROLE)|" +
                              @"((PUBLIC\s+)?ROLLBACK\s+SEGMENT)|" +
                              @"(SCHEMA)|" +
                              @"(SEQUENCE)|" +
                              @"(SPFILE)|" +
                              @"(SYNONYM)|" +
                              @"(PUBLIC\s+SYNONYM)|" +
                              @"((((BIGFILE)|(SMALLFILE))\s+)?(((TEMPORARY)|(UNDO))\s+)?TABLESPACE)|" +
                              @"((GLOBAL\s+TEMPORARY\s+)?TABLE)|" +
                              @"(TRIGGER)|" +
                              @"(TYPE\s+BODY)|" +
                              @"(TYPE)|" +
                              @"(USER)|" +
                              @"(VIEW)|" +
                              @"(SNAPSHOT\s+LOG)|" +
                            @"(SNAPSHOT)"

                ,
                "ObjectType"
            )
            + @"((((?<schema>([""'][^\""']+[""'])|([\w_\$#]+))) \s*\. \s*((?<object>([""'][^\""']+[""'])|([\w_\$#]+)))) | ((?<object>([""'][^\""']+[""'])|([\w_\$#]+))))",
            RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase
            );

            var m = altetRx.Match(commandText);

            if (m != null && m.Success)
            {
                // A leading PUBLIC is stripped from the captured type, e.g. for PUBLIC SYNONYM.
                objectType = OracleSQLPlusHelper.RemovePublicFromStartofString(m.Groups["ObjectType"].Value);

                if (objectType.ToUpperInvariant().Equals("PACKAGE")
                    || objectType.ToUpperInvariant().Equals("TYPE"))
                {
                    // The compile pattern is searched over the whole statement. ALTER PACKAGE
                    // hr.pkg COMPILE DEBUG BODY therefore yields a type of PACKAGE followed by the
                    // title-cased BODY, while COMPILE SPECIFICATION leaves the type as PACKAGE.
                    var compileBodyMatch = compileBodyParsing.Match(commandText);

                    if (compileBodyMatch.Success &&
                        compileBodyMatch.Groups["compiling"].Success
                        && compileBodyMatch.Groups["compileUnit"].Success
                        && String.Equals(compileBodyMatch.Groups["compileUnit"].Value,
                              "BODY", StringComparison.InvariantCultureIgnoreCase))
                    {
                        objectType = objectType + OracleSQLPlusConstants.SPACE + OracleSQLPlusHelper.ToTitleCase("BODY");
                    }
                }

                // Groups that did not take part in the match give empty strings, so an unqualified
                // name leaves schemaName empty.
                schemaName = m.Groups["schema"].Value;
                objectName = m.Groups["object"].Value;
            }

            // If nothing matches, all three values are empty and FetchErrors skips normalization.
            return new Tuple<string, string, string>(objectType, schemaName, objectName);
        }

        /// <summary>
        /// Parses the specified command text.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns></returns>
        private static Tuple<string, string, string> ParseCreate(string commandText)
        {
            // Comments are stripped first for the same reason as in ParseAlter.
            commandText = OracleSQLPlusHelper.RemoveComments(commandText);
            var objectType = string.Empty;
            var schemaName = string.Empty;
            var objectName = string.Empty;

            // OR REPLACE and EDITIONABLE/NONEDITIONABLE are optional before the type. For example,
            // CREATE OR REPLACE PACKAGE BODY app.pkg AS gives type PACKAGE BODY, schema app and
            // object pkg, so no compile-unit check is needed here.
            Regex altetRx = new Regex(

            string.Format(
                    @"CREATE\s+(or)?(\s+)?(REPLACE)?(\s+)?((EDITIONABLE)|(NONEDITIONABLE))?(\s+)?(?<{1}>({0}))(\s+)",
                    "(CLUSTER)|" +
                              @"(CONTEXT)|" +
                              @"(CONTROLFILE)|" +
                              @"((SHARED\s+)?(PUBLIC\s+)?DATABASE\s+LINK)|" +
                              @"(DATABASE)|" +
                              @"(DIMENSION)|" +
                              @"(DIRECTORY)|" +
                              @"(DISKGROUP)|" +
                              @"(FUNCTION)|" +
                              @"(INDEXTYPE)|" +
                              @"((((UNIQUE)|(BITMAP))\s+)?INDEX)|" +
                              @"((AND\s+((RESOLVE)|(COMPILE))\s+)?(NOFORCE\s+)?JAVA)|" +
                              @"(LIBRARY)|" +
                              @"(MATERIALIZED\s+VIEW\s+LOG)|" +
                              @"(MATERIALIZED\s+VIEW)|" +
                              @"(NOFORCE\s+VIEW)|" +
                              @"(OPERATOR)|" +
                              @"((((PUBLIC)|(PRIVATE))\s+)?OUTLINE)|" +
                              @"(PACKAGE\s+BODY)|" +
                              @"(PACKAGE)|" +
                              @"(PFILE)|" +
                              @"(PROCEDURE)|" +
                              @"(PROFILE)|" +
                              @"(RESTORE\s+POINT)|" +
                              @"(ROLE)|" +
                              @"((PUBLIC\s+)?ROLLBACK\s+SEGMENT)|" +
                              @"(SCHEMA)|" +
                              @"(SEQUENCE)|" +
                              @"(SPFILE)|" +
                              @"(SYNONYM)|" +
                              @"(PUBLIC\s+SYNONYM)|" +
                              @"((((BIGFILE)|(SMALLFILE))\s+)?(((TEMPORARY)|(UNDO))\s+)?TABLESPACE)|" +
                              @"((GLOBAL\s+TEMPORARY\s+)?TABLE)|" +
                              @"(TRIGGER)|" +
                              @"(TYPE\s+BODY)|" +
                              @"(TYPE)|" +
                              @"(USER)|" +
                              @"(VIEW)|" +
                              @"(SNAPSHOT\s+LOG)|" +
                            @"(SNAPSHOT)"

                ,
                "ObjectType"
            )
            + @"((((?<schema>([""'][^\""']+[""'])|([\w_\$#]+))) \s*\. \s*((?<object>([""'][^\""']+[""'])|([\w_\$#]+)))) | ((?<object>([""'][^\""']+[""'])|([\w_\$#]+))))",
            RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase
            );

            var m = altetRx.Match(commandText);

            if (m != null && m.Success)
            {
                // A leading PUBLIC is stripped, as in ParseAlter. Unmatched groups leave empty
                // strings.
                objectType = OracleSQLPlusHelper.RemovePublicFromStartofString(m.Groups["ObjectType"].Value);
                schemaName = m.Groups["schema"].Value;
                objectName = m.Groups["object"].Value;
            }

            return new Tuple<string, string, string>(objectType, schemaName, objectName);
        }

        /// <summary>
        /// Preprocesses the name.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private static string PreProcessName(string data)
        {
            // Null input yields an empty string rather than null.
            var retString = string.Empty;

            if (data != null)
            {
                // A double-quoted name keeps its case; only the surrounding quote characters are
                // trimmed, e.g. "MyPkg" becomes MyPkg.
                if (data.StartsWith(OracleSQLPlusConstants.DOUBLEQUOTE.ToString()))
                {
                    retString = data.Trim(OracleSQLPlusConstants.DOUBLE_QUOTE);
                }
                else if (data.StartsWith(OracleSQLPlusConstants.SINGLEQUOTE.ToString()))
                {
                    // A single-quoted name is trimmed and then uppercased, e.g. 'pkg' becomes PKG.
                    retString = data.Trim(OracleSQLPlusConstants.SINGLEQUOTE);
                    retString = retString.ToUpperInvariant();
                }
                else
                {
                    // Bare names are uppercased, following Oracle's rule for unquoted identifiers.
                    retString = data.ToUpperInvariant();
                }
            }

            return retString;
        }
    }
}
