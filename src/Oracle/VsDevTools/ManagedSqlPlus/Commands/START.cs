/*
 * Runs a script file for the START command. Execute and GetFilePath both match ModifiedSQL against
 * a pattern built in the static constructor and pass the match to
 * OracleSQLPlusDoubleAtCommand.Parse, which returns path, name, arguments and extension.
 * GetFilePathForAtCommand, inherited from the @ command, resolves that tuple to a file path and
 * reports failures with the START syntax error code. Execute then runs the file through
 * ExecuteCommand.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusStartCommand : OracleSQLPlusAtCommand
    {
        private static string _KeywordRegex;

        private static string START_COMMAND_REGEX;
        private static Regex regularExpression;

        static OracleSQLPlusStartCommand()
        {
            // The pattern spells the command as STA or START. The path may be single-quoted,
            // double-quoted or a run of non-whitespace. Whitespace and hyphens after the path are
            // skipped before the args group.
            START_COMMAND_REGEX = @"(?<commandName>(STA(RT)?))[\s]+" + OracleSQLPlusConstants.NEW_LINE +
                                 @"(?<filePath>('[^']+')|(""[^""]+"")|([^\s]+))" +
                                 OracleSQLPlusConstants.NEW_LINE +
                                 @"  [\s-]*" + OracleSQLPlusConstants.NEW_LINE +
                                 @"(?<args>(.+))" + OracleSQLPlusConstants.SPACE + "?";

            regularExpression = new Regex(START_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
        }
        /// <summary>
        /// Used only to build the keyword pattern returned by GetKeywordRegex; the parsing pattern
        /// spells the command out itself.
        /// </summary>
        internal static string Keyword
        {
            get { return "STA[RT]"; }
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
            set
            {
                _KeywordRegex = value;
            }
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            (string filePath,
             string commandName,
             string fileName,
             List<Tuple<string, string>> args,
             string extension) = GetFileInfo(command);

            // Passing the START error code makes a bad path report as a START syntax error rather
            // than an @ error.
            string pathfilename = GetFilePathForAtCommand(session, (filePath, commandName, fileName, args, extension), OracleSQLPlusErrorCode.START_COMMAND_SYNTAX_ERROR);
            return ExecuteCommand(session, pathfilename);
        }

        /// <summary>
        /// Throws START_COMMAND_SYNTAX_ERROR when the text does not match, so neither caller sees
        /// an unparsed command.
        /// </summary>
        private static (string filePath, string commandName, string fileName, List<Tuple<string, string>> args, string extension) GetFileInfo(OracleSQLPlusISQLCommand command)
        {
            Match match = regularExpression.Match(command.ModifiedSQL);
            if (match != null && match.Success)
            {
                return OracleSQLPlusDoubleAtCommand.Parse(match);
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.START_COMMAND_SYNTAX_ERROR);
            }
        }

        /// <summary>
        /// Resolves the same path as Execute without running the file.
        /// </summary>
        public override string GetFilePath(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            (string filePath,
             string commandName,
             string fileName,
             List<Tuple<string, string>> args,
             string extension) = GetFileInfo(command);

            return GetFilePathForAtCommand(session, (filePath, commandName, fileName, args, extension), OracleSQLPlusErrorCode.START_COMMAND_SYNTAX_ERROR);
        }
    }

}
