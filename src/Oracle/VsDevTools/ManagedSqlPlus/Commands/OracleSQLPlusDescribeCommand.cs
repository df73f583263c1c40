/*
 * Runs the DESCRIBE command. The text is first checked against the keyword pattern and tokenized
 * for an object name. After the connection is validated, a metadata request is built from the
 * session's markup, column-visibility and describe settings. Schema and object name come from a
 * second check, and the metadata builder's result becomes the payload of the returned container.
 * Only the G_S_DESCRIBE subtype fills the payload; other subtypes get a container without one.
 */
using System;
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands

{
    using System.Data.Common;
    using System.Text.RegularExpressions;
    using ZalraNia.ManagedSqlPlus;
    using ZalraNia.ManagedSqlPlus.Support;
    using Oracle.Management.Omo;
    using Oracle.VsDevTools.ManagedSqlPlus;
    class OracleSQLPlusDescribeCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// Written in the bracket shortcut notation, which GenerateShortCutRegex turns into the
        /// keyword pattern.
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "DESC[RIBE]";
            }
        }
        private static string _KeywordRegex;
        /// <summary>
        /// Built on first read. Static initializers run in textual order, so
        /// DESCRIBE_COMMNAD_REGEX, declared further down, calls this getter and triggers the build.
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex)) {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusDescribeCommand.Keyword);
                }

                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }

        internal override string GetKeywordRegex() { return KeywordRegex; }

        /// <summary>
        /// At least one whitespace character must follow the keyword; anything may come after it,
        /// including nothing.
        /// </summary>
        private static string DESCRIBE_COMMNAD_REGEX = "(" + KeywordRegex +@")[\s]+.*$";

        static private Regex regex;

        static OracleSQLPlusDescribeCommand()
        {
            regex = new Regex(DESCRIBE_COMMNAD_REGEX, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession sessionContext)
        {
            // Stored first, because the schema lookups and the spool check below read Session
            // rather than sessionContext.
            Session = sessionContext;
            string schema = string.Empty;
            string objName = string.Empty;
            OracleSQLPlusIResultContainer result = new OracleSQLPlusResultContainer(command);
            // Parse throws on a syntax error or a missing object name, so malformed text fails
            // before the connection is validated.
            Tuple<string, string> output = OracleSQLPlusDescribeCommand.Parse(OracleSQLPlusHelper.RemoveContinuationChar(command.ModifiedSQL));

            DbProvider dbprovider = sessionContext.Provider;
            OracleSQLPlusHelper.ValidateConnection(sessionContext);

            sessionContext.Provider.CreateDbProviderCommand(command.SQLOrig, sessionContext.UilConn);
            DbConnection dbConnection = sessionContext.UilConn;

            if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_DESCRIBE)
            {
                // A table opening tag is prepared only for HTML markup without preformatting. An
                // empty Table setting gets a default set of table attributes.
                var isOpeningTag = sessionContext.SET_MARKUP.HTML && !sessionContext.SET_MARKUP.Preformat;
                var opening_tag = string.Empty;
                if (isOpeningTag)
                {
                    opening_tag = string.IsNullOrEmpty(sessionContext.SET_MARKUP.Table) ? " border='1' width='90%' align='center' summary='Script output'" : sessionContext.SET_MARKUP.Table;
                }


                // Set to true after the tag is chosen, so the metadata builder always receives
                // true. opening_tag stays empty unless the HTML case above applied.
                isOpeningTag = true;
                var metadata = new Oracle.Tools.Shared.DescribeCommand.OracleObjectMetaData(
                    dbprovider,
                    dbConnection.DBVersion(),
                    dbConnection.DefaultSchemaName(Session),
                    sessionContext.SET_COLINVISIBLE.IsOn,
                     sessionContext.SET_DESCRIBE.Depth,
                    1,
                    sessionContext.SET_DESCRIBE.IsLineNumOn,
                    sessionContext.SET_DESCRIBE.IsIndentOn,
                    -1,
                    isOpeningTag,
                    opening_tag
                    );

                string buffer = "";
                bool hasInherited = false;
                string inCommand = "";
                string bufferSchemaName = "";
                string bufferCond = "";
                bool hasBuffer = false;
                bool checkForSync = true;

                // A second check extracts schema and object name from the original text; a false
                // result becomes the describe syntax error.
                if (!OracleUILQueryCommand.CheckValidityOfDescCommand(
                    command.SQLOrig, out schema, out objName, out bufferCond, out bufferSchemaName))
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DESCRIBE_SYNTAX_ERROR);

                

                //
                // Define any named parameters
                if (!string.IsNullOrEmpty(schema))
                {
                    // An explicit schema turns on buffered output and turns off the sync check
                    // passed to GetObjectMetaData.
                    hasBuffer = true;
                    checkForSync = false;
                }
                else
                {
                    // Without an explicit schema, the session's default schema is used, wrapped in
                    // double quotes as a quoted identifier.
                    schema = "\"" + sessionContext.UilConn.DefaultSchemaName(Session) + "\"";
                }

                // Add meta-data generic data to result.payload
                bool isInheritedType = false;
                // Output is TEXT alone when no spool file is set, and NONE combined with TEXT
                // while spooling. buffer comes back by reference and is checked below.
                result.Payload = metadata.GetObjectMetaData(
                    sessionContext.UilConn,
                    objName,  // Object Name
                    schema,  // Schema Name
                    true,
                    checkForSync, 
                    hasBuffer? true : false, //bufferByDefault
                    ref buffer,
                    ref inCommand,
                    ref hasInherited,
                    ref isInheritedType,
                    string.IsNullOrEmpty(Session.SPOOL.SpoolFile) ? Oracle.Tools.Shared.DescribeCommand.DescribeOutput.TEXT : Oracle.Tools.Shared.DescribeCommand.DescribeOutput.NONE | Oracle.Tools.Shared.DescribeCommand.DescribeOutput.TEXT // buffer or defferedoutput
                );


                // The builder reports an unknown or invalid object by leaving the INVALID constant
                // in buffer.
                if (buffer == OracleSQLPlusConstants.INVALID)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DESCRIBE_OBJECT_NAME_MISSING_OR_INVALID);
                }
                }
            return result;
        }

        // Parse returns Tuple of schemaName and ObjectName
        private static Tuple<string, string> Parse(string commandText)
        {
            Match match = regex.Match(commandText);
            if (match != null && !match.Success)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DESCRIBE_SYNTAX_ERROR);
            }
            string schemaName = string.Empty;
            string objectName = string.Empty;
            List<Oracle.Tools.Shared.Stackparser.LexerToken> lToks = Oracle.Tools.Shared.Stackparser.LexerToken.parse(commandText);
            // Token 1 is the name. With exactly three tokens and a trailing "." operator it is
            // read as a schema instead, which leaves the object name empty so the missing-name
            // error below is raised.
            Oracle.Tools.Shared.Stackparser.LexerToken nameToken = lToks[1]; // Token[0] is "describe" 
            Oracle.Tools.Shared.Stackparser.LexerToken postNameToken = (lToks.Count == 3) ? lToks[2] : null;

            if (postNameToken != null && postNameToken.type == Oracle.Tools.Shared.Stackparser.Token.OPERATION && postNameToken.content == ".")
            {
                // use as schema with another token for the objectname
                schemaName = nameToken.content;
            }
            else
            {
                // there is no trailing schema designation, so use this as the objectname
                objectName = nameToken.content;
            }
            

            if (string.IsNullOrEmpty(objectName))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DESCRIBE_OBJECT_NAME_MISSING_OR_INVALID);
            }
            return new Tuple<string, string>(schemaName, objectName);
        }
    }
}
