/*
 * Saves the session's buffered statement to a file, followed by a "/" line. One regular expression
 * captures an optional, possibly quoted path and an optional create, replace or append mode. The
 * name is then checked, given the session's suffix when it has no extension, and resolved against
 * the start path when it is relative. Each failure raises an engine exception with its own error
 * code, and file system errors become cannot-create or cannot-append errors.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SAV[E] file_name[.ext] [CRE[ATE] | REP[LACE] | APP[END]]: writes the SQL buffer, followed by a "/" line, to a file
    /// </summary>
    internal class OracleSQLPlusSaveCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// These mode patterns are shared by s_SaveRegex and IsFileNameValid. Static field
        /// initializers run in textual order, so they must stay above s_SaveRegex, which
        /// concatenates them.
        /// </summary>
        internal static string CreateRegex = OracleSQLPlusHelper.GenerateShortCutRegex("CRE[ATE]");
        internal static string Replaceregex = OracleSQLPlusHelper.GenerateShortCutRegex("REP[LACE]");
        internal static string AppendRegex = OracleSQLPlusHelper.GenerateShortCutRegex("APP[END]");

        /// <summary>
        /// The path is a double-quoted, single-quoted or unquoted non-space token. Both groups are
        /// optional, so "SAVE" alone matches and the missing name is reported afterwards with its
        /// own error.
        /// </summary>
        private static readonly Regex s_SaveRegex = new Regex(
            "^" + OracleSQLPlusHelper.GenerateShortCutRegex("SAV[E]") + "(\\s+(?<filePath>(\"[^\"]+\")|('[^']+')|([^\\s]+)))?" +
            "(\\s+(?<fileMode>(" + CreateRegex + ")|(" + Replaceregex + ")|(" + AppendRegex + ")))?\\s*$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        internal static string Keyword => "SAV[E]";

        /// <summary>
        /// The file mode of a SAVE or STORE; CREATE when none is given
        /// </summary>
        internal static OracleSQLPlusSaveCommandFileMode GetMode(string mode)
        {
            if (!string.IsNullOrEmpty(mode))
            {
                // Only the first three letters are compared, so "REP" and "REPLACE" both map here.
                // Anything else, including an empty mode, falls through to CREATE.
                if (mode.StartsWith("REP", StringComparison.OrdinalIgnoreCase))
                {
                    return OracleSQLPlusSaveCommandFileMode.REPLACE;
                }

                if (mode.StartsWith("APP", StringComparison.OrdinalIgnoreCase))
                {
                    return OracleSQLPlusSaveCommandFileMode.APPEND;
                }
            }

            return OracleSQLPlusSaveCommandFileMode.CREATE;
        }

        /// <summary>
        /// A file name may not be one of the file mode keywords
        /// </summary>
        internal static bool IsFileNameValid(string fileName)
        {
            // The path group takes the first word greedily, so "SAVE app" captures "app" as the
            // file name. This check rejects it instead of creating a file called app.
            return !string.IsNullOrEmpty(fileName)
                && !Regex.IsMatch(fileName, "^((" + CreateRegex + ")|(" + Replaceregex + ")|(" + AppendRegex + "))$", RegexOptions.IgnoreCase);
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // Continuation hyphens are removed first, so a command split over several lines
            // matches as one.
            Match match = s_SaveRegex.Match(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL).Trim());
            if (!match.Success)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_SYNTAX_ERROR);
            }

            string fileInput = match.Groups["filePath"].Value;
            if (string.IsNullOrEmpty(fileInput))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_FILE_NAME_MISSING);
            }

            // Quotes are stripped only after matching, so a quoted name may contain spaces. A
            // quoted keyword such as 'rep' is still rejected.
            fileInput = OracleSQLPlusHelper.IsQuoted(fileInput) ? OracleSQLPlusHelper.TrimIdentifier(fileInput) : fileInput;
            if (!IsFileNameValid(fileInput))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_INVALID_FILENAME);
            }

            if (sQLPLUSSession.BufferedCommand == null || string.IsNullOrWhiteSpace(sQLPLUSSession.BufferedCommand.ModifiedSQL))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_NOTHING_TO_SAVE);
            }

            // "SAVE query" with SUFFIX sql writes query.sql, while "SAVE query.txt" keeps its own
            // extension.
            if (!Path.HasExtension(fileInput))
            {
                fileInput = fileInput + "." + sQLPLUSSession.SET_SUFFIX.Value;
            }

            // A null start path combines as empty, which leaves a relative name relative to the
            // process's working directory.
            string path = Path.IsPathRooted(fileInput) ? fileInput : Path.Combine(sQLPLUSSession.SQLPLUSSTARTPATH ?? string.Empty, fileInput);
            string text = sQLPLUSSession.BufferedCommand.ModifiedSQL.TrimEnd() + Environment.NewLine + "/" + Environment.NewLine;
            OracleSQLPlusSaveCommandFileMode mode = GetMode(match.Groups["fileMode"].Value);
            // Only CREATE refuses an existing file. REPLACE overwrites it through WriteAllText,
            // and APPEND creates the file when it is absent.
            if (mode == OracleSQLPlusSaveCommandFileMode.CREATE && File.Exists(path))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SAVE_COMMAND_FILE_ALREADY_EXISTS, fileInput);
            }

            try
            {
                if (mode == OracleSQLPlusSaveCommandFileMode.APPEND)
                {
                    File.AppendAllText(path, text);
                    return new OracleSQLPlusResultContainer(string.Format(OracleSQLPlusConstants.SAVE_COMMAND_FILE_APPENDED, fileInput));
                }

                File.WriteAllText(path, text);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                throw OracleSQLPlusExceptionFactory.GetException(mode == OracleSQLPlusSaveCommandFileMode.APPEND
                    ? OracleSQLPlusErrorCode.SAVE_COMMAND_CANT_APPEND_TO_FILE : OracleSQLPlusErrorCode.SAVE_COMMAND_CANT_CREATE_SAVE_FILE, fileInput);
            }

            return new OracleSQLPlusResultContainer(string.Format(mode == OracleSQLPlusSaveCommandFileMode.REPLACE
                ? OracleSQLPlusConstants.SAVE_COMMAND_FILE_WROTE : OracleSQLPlusConstants.SAVE_COMMAND_FILE_CREATED, fileInput));
        }

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
