/*
 * Runs a script named after @. GetFileInfo matches the command against the regex and passes the
 * match to OracleSQLPlusDoubleAtCommand.Parse, whose fourth item is the argument list and fifth
 * the file name. GetFilePathForAtCommand turns the name into a path, and ExecuteCommand asks the
 * session to run it as a file script. GetFilePath does the same resolution without running the
 * script. Like Execute, it also sets the script arguments on the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

using ZalraNia.Services;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Executes script file passed as parameter to @
    /// </summary>
    internal class OracleSQLPlusAtCommand : OracleSQLPlusISQLPlusCommand, IChildScript
    {
        #region Declarations

        private static string AT_COMMAND_REGEX;

        private static Regex regularExpression;

        #endregion Declarations

        #region Public Methods
        static OracleSQLPlusAtCommand()
        {
            // IgnorePatternWhitespace drops the CR/LF characters and spaces in this string, so the
            // trailing "?" makes the args group optional. The file path is a quoted string or a
            // run without whitespace, and whitespace or hyphens may sit on either side of it.
            AT_COMMAND_REGEX = "(?<commandName>(@)) [\\s-]*\r\n(?<filePath>('[^']+')|(\"[^\"]+\")|([^\\s]+))\r\n  [\\s-]*\r\n(?<args>(.+)) ?";
            regularExpression = new Regex(AT_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            (string originalCommandText, string transformedCommandText, string commandName, List<Tuple<string, string>> args, string fileName) = GetFileInfo(
                command);
            string filePath = GetFilePathForAtCommand(session, (originalCommandText, transformedCommandText, commandName, args, fileName),
                OracleSQLPlusErrorCode.AT_COMMAND_SYNTAX_ERROR);
            return ExecuteCommand(session, filePath);
        }

        private static (string, string, string, List<Tuple<string, string>>, string) GetFileInfo(OracleSQLPlusISQLCommand command)
        {
            Match match = regularExpression.Match(command.ModifiedSQL);            
            if (match == null || !match.Success)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.AT_COMMAND_SYNTAX_ERROR, null);
            }

            return OracleSQLPlusDoubleAtCommand.Parse(match);
        }

        protected OracleSQLPlusIResultContainer ExecuteCommand(OracleSQLPlusSession session, string filePath)
        {
            session.ExecuteScript(filePath, ScriptSourceType.File, ZalraNia.Services.ScriptExecutionService.ScriptExecutionRequestSource.ScriptExecution);
            return new OracleSQLPlusResultContainer();
        }

        protected static string GetFilePathForAtCommand(OracleSQLPlusSession session, (string, string, string, List<Tuple<string, string>>, string) parseResults,
            OracleSQLPlusErrorCode errorCode)
        {
            string escapedCommandText = session.SET_ESCCHAR.Escape("@", parseResults.Item5, session);
            // True when SET ESCCHAR changed the name; the verify steps below receive this flag.
            bool flagEscChar = !string.Equals(escapedCommandText, parseResults.Item5, StringComparison.Ordinal);
            
            //Check if File exists as it is (or absolute), if not found then check for file with sql suffix
            string filePath = OracleSQLPlusDoubleAtCommand.GetFilePath(escapedCommandText, session.SQLPLUSSTARTPATH, session.SET_SUFFIX.Value);
            // The name is first tried against SQLPLUSSTARTPATH with the SET SUFFIX value. Only if
            // that file does not exist are the SQLPLUSPATH directories tried: split on ';', empty
            // entries dropped, in order. The first candidate that exists is taken.
            if (!File.Exists(filePath))
            {
                // Check for file name with relative path with respect to sqlpath (session.SQLPLUSPATH)
                string[] paths = session.SQLPLUSPATH.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string dir in paths)
                {
                    string path = OracleSQLPlusDoubleAtCommand.GetFilePath(filePath, dir, session.SET_SUFFIX.Value);
                    path = session.SET_ESCCHAR.Escape("@", path, session);

                    if (File.Exists(path))
                    {
                        filePath = path;
                        break;
                    }
                }
            }

            // Set parameters, if any
            OracleSQLPlusDoubleAtCommand.SetCommandArguments(session, parseResults.Item4);

            // Verify the file name has all legal characters that are valid in path name of operating system 
            OracleSQLPlusDoubleAtCommand.VerifyFileName(filePath, flagEscChar, errorCode);

            // Verify whether file exists that is being passed to @ 
            OracleSQLPlusDoubleAtCommand.VerifyFileExists(filePath, escapedCommandText, flagEscChar, errorCode);
            // If no candidate exists, the start-path candidate is the one that gets verified.
            // errorCode lets a caller report its own syntax error.
            return filePath;
        }

        /// <summary>
        /// Part of IChildScript; errors here use the AT syntax error code.
        /// </summary>
        public virtual string GetFilePath(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            //Gets the file path via parsing
            (string originalCommandText, string transformedCommandText, string commandName, List<Tuple<string, string>> args, string fileName) = GetFileInfo(
                command);
            return GetFilePathForAtCommand(session, (originalCommandText, transformedCommandText, commandName, args, fileName),
                OracleSQLPlusErrorCode.AT_COMMAND_SYNTAX_ERROR);
        }
        #endregion Public Methods
    }
}
