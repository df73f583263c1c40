/*
 * Writes the session's system-variable settings to a script file for STORE SET. Parse matches the
 * command, requires SET and a file name, checks the quotes and returns the path text and the mode
 * word. Execute resolves the path against the start path and adds the SET SUFFIX extension when
 * none is given. It then gathers the store strings of the session's variables, sorts them and
 * writes them in REPLACE, APPEND or CREATE mode, returning a status message. The mode patterns,
 * GetMode and IsFileNameValid come from the base save command.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusStoreCommand : OracleSQLPlusSaveCommand
    {
        internal static string Keyword
        {
            get { return "STORE"; }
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

        /// <summary>
        /// Caches the keyword pattern built on first read of KeywordRegex.
        /// </summary>
        private static string _KeywordRegex;

        static private Regex storeCommandRegex;
        
        private static string STORE_COMMAND_REGEX;

        /// <summary>
        /// SET, the path and the mode all sit in one optional group, followed by \s*$. A bare STORE
        /// therefore matches with empty groups and is reported by Parse as missing SET.
        /// </summary>
        static OracleSQLPlusStoreCommand()
        {
            // STORE [SET] filename [CRE[ATE] | REP[LACE] | APP[END]]
            STORE_COMMAND_REGEX = KeywordRegex + "([\\s]+" + OracleSQLPlusConstants.NEW_LINE + "(?<setkeyword>(SET))\\s+" +
                OracleSQLPlusConstants.NEW_LINE + "(?<filePath>( (\".*\")" + // any string with quote ...filename with space... need to remove quote but not space.
                                      "|('.*')" + // any string with ' ...filename with space... need to remove quote but not space.
                                      "|([^\\s]+)))?" + // any string without space.. used only when filename has no space..only file name to be matched
                                      OracleSQLPlusConstants.NEW_LINE +
                                      "\\s*" +
                                      OracleSQLPlusConstants.NEW_LINE +
                                      "(?<fileMode>((" + CreateRegex + OracleSQLPlusConstants.NEW_LINE + ")" +
                                      " | (" + Replaceregex + OracleSQLPlusConstants.NEW_LINE + ")" +
                                      " | (" + AppendRegex + OracleSQLPlusConstants.NEW_LINE + "))?))?\\s*$";
            storeCommandRegex = new Regex(STORE_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession sqlPlusSession)
        {
            // Continuation characters are removed first, so a command split over several lines
            // parses as one.
            Tuple<string, string> parsedResult = Parse(command.ModifiedSQL.RemoveContinuationChar());

            string fileInput = parsedResult.Item1;
            // fileInput keeps the name as typed for messages; pathInput becomes the full path. For
            // example, "vars" with SET SUFFIX sql gives pathInput vars.sql under SQLPLUSSTARTPATH
            // and fileInput "vars.sql".
            string pathInput = fileInput;
            if (!Path.IsPathRooted(pathInput))
            {
                pathInput = Path.Combine(sqlPlusSession.SQLPLUSSTARTPATH, pathInput);
            }

            // If no extension provided use SQL for SET STORE command
            if (!Path.HasExtension(pathInput))
            {
                pathInput = Path.ChangeExtension(pathInput, sqlPlusSession.SET_SUFFIX.Value);
                fileInput = fileInput + "." + sqlPlusSession.SET_SUFFIX.Value;
            }

            // Empty or unrecognised mode text falls back to the base command's default.
            OracleSQLPlusSaveCommandFileMode mode = OracleSQLPlusSaveCommand.GetMode(parsedResult.Item2);

            string text = GetSystemVariablesToStore(sqlPlusSession);
            string message = WriteToFile(pathInput, fileInput, text, mode);

            return new OracleSQLPlusResultContainer(message);
        }

        /// <summary>
        /// Keeps only variables with StoreSupported set and a non-blank StoreString; null entries
        /// are skipped. The strings are sorted with the default comparer, so file order does not
        /// follow GetVariables order. Each is written on its own line.
        /// </summary>
        private static string GetSystemVariablesToStore(OracleSQLPlusSession sqlPlusSession)
        {
            List<string> storeStrings = new List<string>();
            foreach (OracleSQLPlusISystemVariable command in sqlPlusSession.SystemVariableManager.GetVariables())
            {
                OracleSQLPlusISystemVariable systemVariable = command;
                if (systemVariable != null)
                {
                    if (systemVariable.StoreSupported && !string.IsNullOrWhiteSpace(systemVariable.StoreString))
                    {
                        storeStrings.Add(systemVariable.StoreString);
                    }
                }
            }
            storeStrings.Sort();

            StringBuilder stringBuilder = new StringBuilder();
            foreach (string storeString in storeStrings)
            {
                stringBuilder.Append(storeString).Append(Environment.NewLine);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns (filePath, fileMode). Every failure throws a specific error code instead of
        /// returning.
        /// </summary>
        private static Tuple<string, string> Parse(string commandText)
        {
            string filePath = string.Empty;
            string fileMode = string.Empty;
            string setkeyword = string.Empty;

            Match match = storeCommandRegex.Match(commandText);

            if (match != null && match.Success)
            {
                setkeyword = match.Groups["setkeyword"].Value;
                // The pattern can match without SET, for example on a bare STORE, so its absence
                // is checked here.
                if (string.IsNullOrWhiteSpace(setkeyword))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.STORE_COMMAND_MISSING_SET_KEYWORD);
                }

                filePath = match.Groups["filePath"].Value;
                // A blank path happens when SET is followed only by whitespace, for example "STORE
                // SET ".
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.STORE_COMMAND_INVALID_FILENAME);
                }

                OracleSQLPlusHelper.ValidateQuotations(filePath, OracleSQLPlusConstants.NEW_LINE + OracleSQLPlusErrorMessages.SET_STORE_ILLEGAL_COMMAND);

                // Quoted names are unquoted with TrimIdentifier and skip the name check. Unquoted
                // names must pass IsFileNameValid.
                if (filePath.IsQuoted())
                {
                    filePath = filePath.TrimIdentifier();
                }
                else if(!OracleSQLPlusSaveCommand.IsFileNameValid(filePath))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_INVALID_FILENAME);
                }

                fileMode = match.Groups["fileMode"].Value;
            }
            else
            {
                // With no match, the error is chosen from the tokens. For example, "STORE x" gives
                // x as the second token, which is not SET, so MISSING_SET_KEYWORD is raised;
                // anything with SET in that place gets SET_STORE_ILLEGAL_COMMAND.
                string[] tokens = commandText.Split(OracleSQLPlusConstants.SEPRATOR_CHARS);
                OracleSQLPlusErrorCode errorCode = OracleSQLPlusErrorCode.SET_STORE_ILLEGAL_COMMAND;
                if (tokens.Length < 2)
                {
                    errorCode = OracleSQLPlusErrorCode.STORE_COMMAND_MISSING_SET_KEYWORD;
                }
                else
                {
                    if (!string.Equals(tokens[1], "SET", StringComparison.InvariantCultureIgnoreCase))
                    {
                        errorCode = OracleSQLPlusErrorCode.STORE_COMMAND_MISSING_SET_KEYWORD;
                    }
                }
                throw OracleSQLPlusExceptionFactory.GetException(errorCode);
            }

            return new Tuple<string, string>(filePath, fileMode);
        }

        /// <summary>
        /// Returns the success message for the mode, naming the file as the user typed it. REPLACE
        /// overwrites, APPEND adds to the file (creating it if missing), and any other mode creates
        /// the file only if it does not exist.
        /// </summary>
        private static string WriteToFile(string file, string fileInput, string text, OracleSQLPlusSaveCommandFileMode mode)
        {
            string output = string.Empty;

            if (mode == OracleSQLPlusSaveCommandFileMode.REPLACE)
            {
                try
                {
                    File.WriteAllText(file, text.ToString());
                    output = string.Format(OracleSQLPlusConstants.SAVE_COMMAND_FILE_WROTE, fileInput);
                }
                catch (ArgumentException ae)
                {
                    // An ArgumentException, such as invalid path characters, becomes
                    // INVALID_FILE_NAME; any other failure becomes CANT_CREATE_SAVE_FILE.
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.INVALID_FILE_NAME);
                }
                catch (Exception e)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_CANT_CREATE_SAVE_FILE, fileInput);
                }
            }
            else if (mode == OracleSQLPlusSaveCommandFileMode.APPEND)
            {
                try
                {
                    File.AppendAllText(file, text.ToString());
                    output = string.Format(OracleSQLPlusConstants.SAVE_COMMAND_FILE_APPENDED, fileInput);
                }
                catch (Exception e)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_CANT_APPEND_TO_FILE, fileInput);
                }
            }
            else
            {
                if (File.Exists(file))
                {
                    // CREATE refuses an existing file rather than overwriting or appending.
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_STORE_FILE_ALREADY_EXISTS, fileInput, OracleSQLPlusConstants.NEW_LINE);
                }
                else
                {
                    try
                    {
                        // The file is known not to exist, so AppendAllText creates it.
                        File.AppendAllText(file, text.ToString());
                        output = string.Format(OracleSQLPlusConstants.SAVE_COMMAND_FILE_CREATED, fileInput);
                    }
                    catch
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_CANT_CREATE_SAVE_FILE, fileInput);
                    }
                }
            }

            return output;
        }
    }
}
