/*
 * Runs a script named after @@. GetCommandInfo matches the text, parses out the path and
 * positional arguments, resolves the path against the session's base directory and suffix setting,
 * and checks the name and whether the file exists. Execute then stores the arguments as
 * substitution variables named 1, 2, 3 and so on, and runs the file. For the nested subtype it
 * switches the base directory to the script's own folder for the run, then puts it back. The
 * verify helpers take the error code to raise as a parameter.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    class OracleSQLPlusDoubleAtCommand : OracleSQLPlusISQLPlusCommand, IChildScript
    {
        /// <summary>
        /// Each argument is either a double-quoted string, kept with its quotes, or a run of word,
        /// punctuation and symbol characters. Punctuation includes the single quote, so 'a b'
        /// splits into 'a and b'.
        /// </summary>
        private const string ARGS_REGEX = "((\"[^\"]+\")|([\\w\\d\\p{P}\\p{S}]+))";
        private static string DOUBLE_AT_COMMAND_REGEX;
        private static Regex regularExpression;
        private static string strWindowsReservedWordsRegex;
        private static Regex windowsReservedWordsRegex;

        static OracleSQLPlusDoubleAtCommand()
        {
            // Windows reserved device names, optionally followed by one extension, as in NUL or
            // com1.txt.
            strWindowsReservedWordsRegex = @"^(CON|PRN|AUX|NUL|COM[1-9]|LPT[1-9])(\.[^.]*)?$";
            windowsReservedWordsRegex = new Regex(strWindowsReservedWordsRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            // IgnorePatternWhitespace drops the layout spaces and line breaks, so the final ?
            // makes the args group optional. The path is a single-quoted, double-quoted or
            // whitespace-free run, and spaces or dashes around it are skipped. @@ setup.sql one
            // two gives filePath setup.sql and args one two.
            DOUBLE_AT_COMMAND_REGEX = @"(?<commandName>(@@)) [\s-]*
(?<filePath>('[^']+')|(""[^""]+"")|([^\s]+))
  [\s-]*
(?<args>(.+)) ?";
            regularExpression = new Regex(DOUBLE_AT_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
        }
        #region GetCommandInfo 
        /// <summary>
        /// Shared by Execute and GetFilePath. It parses, resolves and verifies the path, throwing
        /// before any script runs. escapedPrefix is always returned empty.
        /// </summary>
        private static (string escapedPrefix, List<Tuple<string, string>> argumentList, string filepath) GetCommandInfo(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            string escapedPrefix = String.Empty;
            string filepath;
            Match match = regularExpression.Match(command.ModifiedSQL);
            if (match == null || !match.Success)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DOUBLE_AT_COMMAND_SYNTAX_ERROR);
            }
            (string commandName, string filename, string extension, List<Tuple<string, string>> argumentList, string scriptPath) = Parse(match);
            var basePath = session.BASE_DIRECTORY; // store the base path
            // Escape-character handling from the session is applied before the path is resolved.
            var fileName = session.SET_ESCCHAR.Escape("@", scriptPath, session);
            filepath = GetFilePath(fileName, basePath, session.SET_SUFFIX.Value);
            // modified is true when resolution changed the text, as it does for any relative name
            // or one without an extension, and it decides which error VerifyFileExists raises. A
            // reference starting with http or ftp resolves to an empty path, which VerifyFileName
            // then rejects.
            bool modified = !String.Equals(fileName, filepath, StringComparison.Ordinal);
            VerifyFileName(filepath, modified, OracleSQLPlusErrorCode.DOUBLE_AT_COMMAND_SYNTAX_ERROR);
            VerifyFileExists(filepath, fileName, modified, OracleSQLPlusErrorCode.DOUBLE_AT_COMMAND_SYNTAX_ERROR);
            return (escapedPrefix, argumentList, filepath);
        }
        #endregion
        /// <summary>
        /// A missing file raises the supplied error code when the path was rewritten. It raises a
        /// FileNotFoundException naming the typed name only when the name was used as given, such
        /// as a fully qualified path that already has an extension.
        /// </summary>
        public static void VerifyFileExists(string filepath, string filename, bool modified, OracleSQLPlusErrorCode errorcode)
        {
            if (!File.Exists(filepath))
            {
                if (modified)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(errorcode);
                }
                throw new FileNotFoundException(String.Format(OracleSQLPlusErrorMessages.SCRIPT_FILE_NOT_FOUND, filename));
            }
        }

        /// <summary>
        /// A name passes only when the path, its file-name part and that part without extension are
        /// all non-blank, the part without extension is at most 255 characters, and, on Windows,
        /// the file-name part is not a reserved device name such as NUL.sql. Anything else raises
        /// the given error code.
        /// </summary>
        public static void VerifyFileName(string filename, bool modified, OracleSQLPlusErrorCode errorcode)
        {
            bool isValid = false;

                if (!string.IsNullOrWhiteSpace(filename))
                {
                    string checkthis = Path.GetFileName(filename);
                    if (!string.IsNullOrWhiteSpace(checkthis))
                    {
                        string checkthat = Path.GetFileNameWithoutExtension(checkthis);
                        if (!string.IsNullOrWhiteSpace(checkthat) && checkthat.Length <= 255)
                        {
                            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                            {
                                if (!String.IsNullOrWhiteSpace(filename))
                                {
                                    Match match = windowsReservedWordsRegex.Match(checkthis);
                                    if (match == null || !match.Success)
                                    {
                                        isValid = true;
                                    }
                                }
                            }
                            else
                            {
                                isValid = true;
                            }
                        }
                    }
                }

            if (!isValid)
            {
                throw OracleSQLPlusExceptionFactory.GetException(errorcode);

            }
        }
        #region GetFilePath
        /// <summary>
        /// Returns an empty string for references that IsURL accepts. Otherwise it appends the
        /// extension argument when the name has none (a with sql gives a.sql), anchors relative
        /// names at basePath and makes the result absolute. An ArgumentException from GetFullPath
        /// becomes a FileNotFoundException.
        /// </summary>
        internal static string GetFilePath(string filePath, string basePath, string extension)
        {
            string scriptFile = String.Empty;
            if (!IsURL(filePath))
            {
                // If the referenced file does not have an extension, make it .sql by default
                if (!Path.HasExtension(filePath))
                {
                    filePath = filePath + "." + extension;
                }
                // Make the referenced file relative to the @-ed script path
                if (!Path.IsPathRooted(filePath))
                {
                    scriptFile = Path.Combine(basePath, filePath);
                }
                else
                {
                    scriptFile = filePath;
                }

                try
                {
                    // Make the file path fully qualified
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) || !Path.IsPathFullyQualified(scriptFile))
                    {
                        // GetFullPath causes infinite looping in editor on Linux/OS X when file isn't fully qualified
                        scriptFile = Path.GetFullPath(scriptFile);
                    }
                }
                catch (ArgumentException e)
                {
                    throw new FileNotFoundException(String.Format(OracleSQLPlusErrorMessages.INVALID_FILE_NAME), e);
                }
            }
            return scriptFile;
        }

        /// <summary>
        /// Parses the matched command.
        /// </summary>
        internal static (string commandName, string filename, string extension, List<Tuple<string, string>> argumentList, string filePath) Parse(Match match)
        {
            string filename = String.Empty;
            string extension = String.Empty;
            string argument = String.Empty;
            string filePath = String.Empty;
            List<Tuple<string, string>> argumentList = new List<Tuple<string, string>>();

            // Parse
            string commandName = match.Groups["commandName"].Value;

            filePath = OracleSQLPlusHelper.TrimIdentifier(match.Groups["filePath"].Value);
            filename = Path.GetFileNameWithoutExtension(filePath);
            extension = Path.GetExtension(filePath);
            argument = match.Groups["args"].Value;
            // With no args group the list stays empty, and no variables are set.
            if (!String.IsNullOrEmpty(argument))
            {
                argumentList = ParseScriptArguments(argument);
            }


            return (commandName, filename, extension, argumentList, filePath);
        }
        #endregion
        #region ParseScriptArguments

        /// <summary>
        /// Splits the argument string into numbered arguments.
        /// </summary>
        /// <param name="args"> string of arguments</param>
        internal static List<Tuple<string, string>> ParseScriptArguments(string args)
        {
            List<Tuple<string, string>> keyValuePair = new List<Tuple<string, string>>();
            Regex regex = new Regex(ARGS_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            // Keys are one-based positions as strings; a "b c" 7 gives 1 = a, 2 = "b c" with its
            // quotes, and 3 = 7.
            MatchCollection matches = regex.Matches(args);
            for (int i = 0; i < matches.Count; i++)
            {
                keyValuePair.Add(new Tuple<string, string>((i + 1).ToString(), matches[i].Value));
            }
            return keyValuePair;
        }
        #endregion
        #region SetCommandArguments

        /// <summary>
        /// Writes each argument into the substitution variable named by its position. An existing
        /// variable with that name is reused and keeps its type; otherwise a CHAR string variable
        /// is created. Only positions present in the list are written.
        /// </summary>
        internal static void SetCommandArguments(OracleSQLPlusSession session,
            List<Tuple<string, string>> argumentList)
        {
            foreach (Tuple<string, string> keyValuePair in argumentList)
            {
                OracleSQLPlusSubstitutionVariable variable = session.GetVariableValue(keyValuePair.Item1);
                if (variable == null)
                {
                    variable = new OracleSQLPlusSubstitutionVariable();
                    variable.Type = typeof(string);
                    variable.SQLPlusDataType = "CHAR";
                }
                variable.Name = keyValuePair.Item1;
                variable.Value = keyValuePair.Item2;
                session.SetVariableValue(variable);
            }
        }
        #endregion

        /// <summary>
        /// A case-insensitive prefix test only: any text starting with http or ftp counts.
        /// </summary>
        private static bool IsURL(string scriptReference)
        {
            bool isURL = false;
            scriptReference = scriptReference.Trim().ToLowerInvariant();
            if (scriptReference.StartsWith("http", StringComparison.OrdinalIgnoreCase) || scriptReference.StartsWith("ftp", StringComparison.OrdinalIgnoreCase))
            {
                isURL = true;
            }
            return isURL;
        }

        /// <summary>
        /// Resolves and verifies the path as Execute does, without setting arguments or running the
        /// script.
        /// </summary>
        public string GetFilePath(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            return GetCommandInfo(command, session).filepath;
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            (string escapedPrefix, List<Tuple<string, string>> argumentList, string filepath) = GetCommandInfo(command, session);

            // Arguments are stored before the script runs, so its substitution references see
            // them.
            SetCommandArguments(session, argumentList);
            string currentPathToRestore = string.Empty;
            //  For a nested script, we must preserve the current working directory, and set our working directory to the script path
            if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_ATNESTED)
            {
                currentPathToRestore = session.BASE_DIRECTORY;
                // Relative @@ references inside the nested script then resolve against its own
                // folder, because GetCommandInfo combines them with BASE_DIRECTORY.
                session.SetBaseDirectory(Path.GetDirectoryName(filepath));
            }
            // Execute file
            session.ExecuteScript(filepath, ScriptSourceType.File, ZalraNia.Services.ScriptExecutionService.ScriptExecutionRequestSource.ScriptExecution);
            // For a nested script, we must restore our working directory
            if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_ATNESTED)
            {
                session.SetBaseDirectory(currentPathToRestore);
            }
            return new OracleSQLPlusResultContainer();
        }
    }
}
