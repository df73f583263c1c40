/*
 * Sends session output text to a file for the SPOOL command. ParseSQL matches the command against
 * a pattern built once in the static constructor and returns a tuple of command name, path, file
 * name, extension and mode. SetValues acts on the session's SPOOL instance: it flushes any pending
 * text, opens the new file (writing an optional HTML header first) and stores a result for
 * GetResult. While spooling, Append buffers messages in SpoolText and writes them out whenever the
 * buffer reaches 800 characters. SPOOL OFF writes what remains, closes the HTML document if one
 * was opened and clears SpoolFile. HTMLHeaderTagSpooled is static, so every instance shares it.
 */
using System;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Writes text to disk as UTF-8. A single helper serves both creating a file and adding to one.
    /// </summary>
    internal static class FileExtensions
    {
        public static byte[] ConvertToByteArray(string text)
        {
            // GetBytes returns only the encoded characters, so no byte-order mark is placed at the
            // start of a file.
            return System.Text.Encoding.UTF8.GetBytes(text);
        }

        public static void AppendAllText(string filePath, string content)
        {
            AppendAllBytes(filePath, ConvertToByteArray(content));
        }

        public static void AppendAllBytes(string filePath, byte[] content)
        {
            // The mode is chosen on each call: Append if the file exists, Create if not. The first
            // write therefore creates the file and later writes add to its end.
            using (var stream = new FileStream(filePath, File.Exists(filePath) ? FileMode.Append : FileMode.Create, FileAccess.Write))
            {
                stream.Write(content, 0, content.Length);
                stream.Close();
            }
        }
    }

    /// <summary>
    /// Holds the spool state of a session: the target file, the write mode and the buffer of text
    /// not yet written.
    /// </summary>
    internal class OracleSQLPlusSpoolCommand : OracleSQLPlusISystemVariable, IDisposable
    {
        /// <summary>
        /// Does nothing while SpoolFile is empty, so text is only collected while spooling is on.
        /// </summary>
        internal void Append(string message)
        {
            if (!String.IsNullOrEmpty(this.SpoolFile))
            {
                // to fix 12561628 verify start and first chars are new line
                if (writingForTheFirstTime)
                {
                    // Only the first message after a new SpoolFile is set loses its leading
                    // characters found in NEW_LINE, so the file does not open with blank lines.
                    // The SpoolFile setter re-arms this.
                    message = message.TrimStart(OracleSQLPlusConstants.NEW_LINE.ToCharArray());
                    writingForTheFirstTime = false;
                }

                // The buffer is flushed before the new message is added, so it can grow past 800.
                // For example, 790 buffered characters plus a 50-character message give 840, which
                // is written on the next call.
                if (SpoolText.Length >= 800)
                {
                    // Flush only SpoolText.
                    this.Flush(false);
                }
                // A line break is added only when the message does not already end in '\r' or
                // '\n'. Each message therefore ends its own line without leaving an extra blank
                // one.
                SpoolText.Append(message);
                // Fix for 13809484, add new line character at the end of the sql only when message has no new line character in the end
                if (!message.EndsWith('\n') && !message.EndsWith('\r'))
                {
                    SpoolText.AppendLine();
                }
            }
        }

        /// <summary>
        /// Writes at once to the session's FileForSupportingSaveOperation without buffering. It
        /// shares the first-write flag with Append, so whichever of the two writes first after
        /// SpoolFile changes gets the trim.
        /// </summary>
        private void PutMessageInFileToSupportSaveOperation(string message)
        {
            // to fix 12561628 verify start and first chars are new line
            if (writingForTheFirstTime)
            {
                message = message.TrimStart(OracleSQLPlusConstants.NEW_LINE.ToCharArray());
                writingForTheFirstTime = false;
            }

            FileExtensions.AppendAllText(Session.FileForSupportingSaveOperation, message);
        }

        private static string _KeywordRegex;
        private static Regex regularExpression;
        /// <summary>
        /// Result built by SetValues and handed back by GetResult. SetValues must run first, or
        /// GetResult returns null.
        /// </summary>
        private OracleSQLPlusIResultContainer m_executionOutput;

        /// <summary>
        /// Chains to the parameterless constructor, so the buffer, the empty SpoolFile and REPLACE
        /// mode are set before Session is assigned.
        /// </summary>
        public OracleSQLPlusSpoolCommand(OracleSQLPlusSession session) : this()
        {
            this.Session = session;
        }

        /// <summary>
        /// True until the first message after a SpoolFile change has been written.
        /// </summary>
        private bool writingForTheFirstTime = true;

        private static string SPOOL_COMMAND_REGEX;

        /// <summary>
        /// Builds the pattern: the keyword, optionally followed by whitespace and then either OFF
        /// or OUT (commandName), or a double-quoted, single-quoted or whitespace-free path
        /// (filePath) with an optional CRE[ATE], REP[LACE] or AP[PEND] (fileMode). Because the tail
        /// is optional, a bare SPOOL matches with every group empty.
        /// </summary>
        static OracleSQLPlusSpoolCommand()
        {
            SPOOL_COMMAND_REGEX = KeywordRegex + "([\\s]+" + OracleSQLPlusConstants.NEW_LINE + "(" + OracleSQLPlusConstants.NEW_LINE + "(?<commandName>(OFF\\s*$|OUT\\s*$ ))" + "|" + OracleSQLPlusConstants.NEW_LINE + "(?<filePath>((\".*\")" + // any string with quote ...filename with space... need to remove quote but not space.
                                  "|('.*')" +  // any string with ' ...filename with space... need to remove quote but not space.
                                  "|([^\\s]+)))[\\s]*" + // any string without space.. used only when filename has no space..only file name to be matched
                                  OracleSQLPlusConstants.NEW_LINE +
                                  "(?<fileMode>((" + OracleSQLPlusHelper.GenerateShortCutRegex("CRE[ATE]") + OracleSQLPlusConstants.NEW_LINE + ")" +
                                  " | (" + OracleSQLPlusHelper.GenerateShortCutRegex("REP[LACE]") + OracleSQLPlusConstants.NEW_LINE + ")" +
                                  " | (" + OracleSQLPlusHelper.GenerateShortCutRegex("AP[PEND]") + OracleSQLPlusConstants.NEW_LINE + "))?)" + OracleSQLPlusConstants.NEW_LINE + ")" + OracleSQLPlusConstants.NEW_LINE + ")?";
            // IgnorePatternWhitespace makes the literal spaces in the pattern insignificant, so
            // only \s matches input whitespace. Multiline lets $ match at the end of each line.
            regularExpression = new Regex(SPOOL_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
        }

        /// <summary>
        /// Spooling starts off: SpoolFile is empty and REPLACE is the default mode.
        /// </summary>
        public OracleSQLPlusSpoolCommand()
        {
            this.SpoolText = new StringBuilder();
            this.SpoolFile = String.Empty;
            this.Mode = OracleSQLPlusSpoolCommandFileMode.REPLACE;
        }

        public OracleSQLPlusSpoolCommandFileMode Mode { get; set; }

        public override string Name
        {
            get { return "SPOOL"; }
        }

        private string m_SpoolFile;

        /// <summary>
        /// Any assignment, including clearing it on SPOOL OFF, re-arms the leading-newline trim for
        /// the next message.
        /// </summary>
        public string SpoolFile
        {
            get { return m_SpoolFile; }
            set
            {
                this.writingForTheFirstTime = true;
                this.m_SpoolFile = value;
            }
        }

        internal static string Keyword
        {
            get { return "SPO[OL]"; }
        }

        /// <summary>
        /// Built on first read and cached in _KeywordRegex. The static constructor reads it, so
        /// regularExpression uses the value at that moment; a later set does not change that
        /// pattern.
        /// </summary>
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
        private StringBuilder SpoolText { get; set; }
        /// <summary>
        /// Set once an HTML header has been written and cleared when the closing tag is added at
        /// SPOOL OFF, or when a CREATE fails. Being static, it is shared by all sessions.
        /// </summary>
        private static bool HTMLHeaderTagSpooled { get; set; }

        /// <summary>
        /// Both comparisons test the full word SPOOL, ignoring case; abbreviations do not match
        /// here.
        /// </summary>
        public bool IsMatch(string token)
        {
            bool retVal = false;

            if (this.Name.Equals(token, StringComparison.OrdinalIgnoreCase) || "SPOOL".Equals(token, StringComparison.OrdinalIgnoreCase))
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Gives "spool ON" while a SpoolFile is set, else "spool OFF".
        /// </summary>
        public override string ToString()
        {
            var retVal = this.Name.ToLowerInvariant() + " " + (this.SpoolText != null && !String.IsNullOrEmpty(this.SpoolFile) ? "ON" : "OFF");

            return retVal;
        }

        /// <summary>
        /// Passes false, so no closing HTML tag is added. Nothing is written unless SpoolFile
        /// already exists on disk.
        /// </summary>
        internal void Flush(bool spooloff)
        {
            WriteToSpoolFile(this.SpoolFile, this.SpoolText, spooloff);
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// Works on sQLPLUSSession.SPOOL rather than on this. An empty command name with a path
        /// starts spooling; an empty command name without a path reports the status; OFF stops
        /// spooling.
        /// </summary>
        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            OracleSQLPlusIResultContainer retVal = null;
            var parsedResult = (Tuple<string, string, string, string, string>)result;

            // Trim is needed because the commandName group also captures any whitespace matched
            // after OFF.
            var commandName = parsedResult.Item1.Trim();
            if (string.IsNullOrEmpty(commandName))
            {
                var path = string.Empty;

                path = sQLPLUSSession.SET_ESCCHAR.Escape("SPOOL", parsedResult.Item2, sQLPLUSSession);
                if (!String.IsNullOrWhiteSpace(path))
                {
                    // A relative path is resolved against the session start path, and a path
                    // without an extension gets .lst. For example, "report" becomes report.lst
                    // under SQLPLUSSTARTPATH, while "report.txt" keeps its extension.
                    if (!Path.IsPathRooted(path))
                    {
                        path = Path.Combine(sQLPLUSSession.SQLPLUSSTARTPATH, path);
                    }

                    // if there no extension then the device uses LST as the extension/suffix
                    if (!Path.HasExtension(path))
                    {
                        path = Path.ChangeExtension(path, "lst");
                    }

                    // The mode comes from the fileMode text in Item5.
                    OracleSQLPlusSpoolCommandFileMode mode = GetMode(parsedResult.Item5);

                    // Flush out pending SpoolText.
                    if (!string.IsNullOrEmpty(sQLPLUSSession.SPOOL.SpoolFile))
                    {
                        // Passes true, so an open HTML document in the old file is closed before
                        // spooling switches to the new one.
                        WriteToSpoolFile(sQLPLUSSession.SPOOL.SpoolFile, sQLPLUSSession.SPOOL.SpoolText, true);
                    }

                    // The file is written before SpoolFile and Mode change. If the write throws,
                    // both keep their previous values, although the old buffer has already been
                    // flushed.
                    WriteToSpoolFileFirstTime(path, new StringBuilder(OracleSQLPlusConstants.SPACE), mode, sQLPLUSSession);
                    sQLPLUSSession.SPOOL.SpoolFile = path;
                    sQLPLUSSession.SPOOL.Mode = mode;
                    // On success the payload carries the path and an empty message.
                    retVal = new OracleSQLPlusResultContainer(command) { Payload = new Tuple<string, string>(path, String.Empty) };
                }
                else
                {
                    // SPOOL without arguments only reports whether spooling is on and to which
                    // file.
                    string spoolStatus = GetSpoolStatus(sQLPLUSSession.SPOOL);
                    retVal = new OracleSQLPlusResultContainer(command) { Payload = new Tuple<string, string>(string.Empty, spoolStatus) };
                }
            }
            else if (commandName.Equals("OFF", StringComparison.OrdinalIgnoreCase))
            {
                // Flush out pending SpoolText. 
                WriteToSpoolFile(sQLPLUSSession.SPOOL.SpoolFile, sQLPLUSSession.SPOOL.SpoolText, true);
                sQLPLUSSession.SPOOL.SpoolFile = string.Empty;
                // The not-spooling message is used only when SpoolText is null; otherwise the
                // reply is empty.
                string message = sQLPLUSSession.SPOOL.SpoolText != null ? string.Empty : OracleSQLPlusConstants.SPOOL_COMMAND_NOT_SPOOLING_MESSAGE;
                retVal = new OracleSQLPlusResultContainer(command) { Payload = new Tuple<string, string>(String.Empty, message) };
            }
            // ParseSQL throws on OUT, so commandName here is either empty or OFF.
            m_executionOutput = retVal;
        }

        protected override OracleSQLPlusIResultContainer GetResult(OracleSQLPlusISQLCommand cmd)
        {
            return m_executionOutput;
        }

        /// <summary>
        /// Matches by prefix and ignores case. Empty or unrecognised text gives REPLACE. For
        /// example, "CREATE" and "cre" both give CREATE.
        /// </summary>
        private static OracleSQLPlusSpoolCommandFileMode GetMode(string mode)
        {
            OracleSQLPlusSpoolCommandFileMode retVal = OracleSQLPlusSpoolCommandFileMode.REPLACE;

            if (!string.IsNullOrEmpty(mode))
            {
                if (mode.StartsWith("REP", StringComparison.OrdinalIgnoreCase))
                {
                    retVal = OracleSQLPlusSpoolCommandFileMode.REPLACE;
                }
                else if (mode.StartsWith("CRE", StringComparison.OrdinalIgnoreCase))
                {
                    retVal = OracleSQLPlusSpoolCommandFileMode.CREATE;
                }
                else if (mode.StartsWith("APP", StringComparison.OrdinalIgnoreCase))
                {
                    retVal = OracleSQLPlusSpoolCommandFileMode.APPEND;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reports not spooling when there is no buffer or no file; otherwise formats the spooling
        /// message with the file path.
        /// </summary>
        private static string GetSpoolStatus(OracleSQLPlusSpoolCommand SPOOL)
        {
            if (SPOOL.SpoolText == null || String.IsNullOrEmpty(SPOOL.SpoolFile))
            {
                return OracleSQLPlusConstants.SPOOL_COMMAND_NOT_SPOOLING_MESSAGE;
            }
            return String.Format(OracleSQLPlusConstants.SPOOL_COMMAND_SPOOLING_MESSAGE, SPOOL.SpoolFile);
        }

        /// <summary>
        /// Rejects only names equal to a whole mode word, ignoring case. For example, "append" is
        /// rejected and "append.lst" is accepted.
        /// </summary>
        private static bool IsFileNameValid(string fileName)
        {
            bool retVal = false;

            if (!String.IsNullOrEmpty(fileName)
                && !fileName.Equals("CREATE", StringComparison.OrdinalIgnoreCase)
                && !fileName.Equals("REPLACE", StringComparison.OrdinalIgnoreCase)
                && !fileName.Equals("APPEND", StringComparison.OrdinalIgnoreCase))
            {
                retVal = true;
            }
            return retVal;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            // Continuation characters are removed before matching, so a command split over several
            // lines is parsed as one.
            return ParseSQL(iSQLCommand.ModifiedSQL.RemoveContinuationChar());
        }

        /// <summary>
        /// Returns (commandName, filePath, fileName, extension, fileMode). It throws a syntax error
        /// when the pattern does not match.
        /// </summary>
        private static Tuple<string, string, string, string, string> ParseSQL(string commandText)
        {
            string commandName = string.Empty;
            string filePath = string.Empty;
            string fileName = string.Empty;
            string extension = string.Empty;
            string fileMode = String.Empty;
            Match match = regularExpression.Match(commandText);
            if (match != null && match.Success)
            {
                commandName = match.Groups["commandName"].Value;
                if (commandName.Equals("OUT", StringComparison.OrdinalIgnoreCase))
                {
                    // fix for 12563286 to bring sqlplus behavior
                    // OUT option is not supported. It generates output specifically for
                    // OS-based printing
                    // Just like sqlplus
                    // give syntax error so file name cannot be OUT
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SPOOL_COMMAND_OUT_NOT_SUPPORTED);
                }
                // Surrounding quotes are removed; spaces inside a quoted name are kept.
                filePath = match.Groups["filePath"].Value.RemoveQuotesFromStringIfQuoted();
                try
                {
                    // Any ArgumentException from these path calls is reported as
                    // INVALID_FILE_NAME.
                    fileName = Path.GetFileName(filePath);
                    extension = Path.GetExtension(filePath);
                }
                catch (ArgumentException ae)
                {
                    // encountered if file path has quotes, unmatched
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.INVALID_FILE_NAME);
                }

                // An empty fileName is allowed, because bare SPOOL and SPOOL OFF carry no path.
                if (!String.IsNullOrEmpty(fileName) && !IsFileNameValid(fileName))
                {
                    // fix for 12563286 to bring sqlplus behavior
                    // if file starts with appe or repl or cre i.e. REPL if just a file name then it doesnt work i.e syntax is wrong

                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.INVALID_FILE_NAME);
                }
                fileMode = match.Groups["fileMode"].Value;
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SPOOL_COMMAND_SYNTAX_ERROR);
            }

            return new Tuple<string, string, string, string, string>(commandName, filePath, fileName, extension, fileMode);
        }

        /// <summary>
        /// Writes only when the file exists and has a non-blank name. Otherwise the text stays in
        /// the buffer. The closing HTML tag is added only at spool off and only if a header was
        /// written.
        /// </summary>
        private static void WriteToSpoolFile(string file, StringBuilder text, bool spoolOFF)
        {
            if (File.Exists(file) && !String.IsNullOrWhiteSpace(file))
            {
                if (spoolOFF && HTMLHeaderTagSpooled == true)
                {
                    text.Append("\r\n</html>");
                    HTMLHeaderTagSpooled = false;
                }

                if (!string.IsNullOrEmpty(text.ToString()))
                {
                    FileExtensions.AppendAllText(file, text.ToString());
                    // The buffer is cleared only after a successful append, so nothing is dropped
                    // if the write is skipped.
                    text.Clear();
                }
            }
        }

        /// <summary>
        /// Adds the opening html tag and a head section. The head holds the default style unless
        /// SET MARKUP HEAD supplies its own content, which replaces it. The shared flag is set so
        /// that SPOOL OFF closes the document.
        /// </summary>
        private static void WriteHTMLHeader(StringBuilder sb, OracleSQLPlusSession session)
        {
            if (session.SET_MARKUP.HTML && session.SET_MARKUP.Spool)
            {
                sb.Append("<html>\r\n");
                HTMLHeaderTagSpooled = true;
                string defaultStyleString = "<style type='text/css'> body {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;} p {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;} table,tr,td {font:10pt Arial,Helvetica,sans-serif; color:Black; background:#f7f7e7; padding:0px 0px 0px 0px; margin:0px 0px 0px 0px;} th {font:bold 10pt Arial,Helvetica,sans-serif; color:#336699; background:#cccc99; padding:0px 0px 0px 0px;} h1 {font:16pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; border-bottom:1px solid #cccc99; margin-top:0pt; margin-bottom:0pt; padding:0px 0px 0px 0px;-} h2 {font:bold 10pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; margin-top:4pt; margin-bottom:0pt;} a {font:9pt Arial,Helvetica,sans-serif; color:#663300; background:#ffffff; margin-top:0pt; margin-bottom:0pt;vertical-align:top;}</style><title>ODT Report</title>\r\n";
                string headFormat = "<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=US-ASCII\">\r\n<meta name=\"generator\" content=\"ODT\">\r\n{0}</head>";
                string headString = string.IsNullOrEmpty(session.SET_MARKUP.Head) ?
                    string.Format(headFormat, defaultStyleString) :
                    string.Format(headFormat, session.SET_MARKUP.Head);
                sb.Append(headString);
            }
        }

        /// <summary>
        /// The caller passes a fresh buffer holding a single SPACE, so the header and that space go
        /// straight to disk, not into SpoolText. REPLACE overwrites the file, APPEND adds to it or
        /// creates it, and CREATE (the else branch) refuses an existing file.
        /// </summary>
        private static void WriteToSpoolFileFirstTime(string file, StringBuilder text, OracleSQLPlusSpoolCommandFileMode mode, OracleSQLPlusSession session)
        {
            if (session.SET_MARKUP.HTML && session.SET_MARKUP.Spool)
            {
                WriteHTMLHeader(text, session);
            }

            if (mode == OracleSQLPlusSpoolCommandFileMode.REPLACE)
            {
                if (!String.IsNullOrWhiteSpace(file))
                {
                    try
                    {
                        byte[] output = FileExtensions.ConvertToByteArray(text.ToString());
                        // WriteAllBytes truncates any existing file, which is what REPLACE
                        // requires.
                        File.WriteAllBytes(file, output);
                    }
                    catch (Exception exception)
                    {
                        // Fix for 21372554 - [CODEX][APPLY_7643663][SPOOL_TC_9] There should be an error displayed for the invalid file name
                        if (exception is ArgumentException
                           || exception is ArgumentNullException
                           || exception is DirectoryNotFoundException
                           || exception is IOException
                           || exception is PathTooLongException
                           || exception is NotSupportedException)
                        {
                            // The listed exception types are reported as a bad file name. Other
                            // failures, such as UnauthorizedAccessException when writing is
                            // denied, are logged and reported as CANNOT_CREATE_SPOOL_FILE.
                            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.INVALID_FILE_NAME);
                        }

                        // Fix for 21367743 - VSCode: SPOOL command generates an unknown error
                        session.LogExceptionEntry("OracleSQLPlusSpoolCommand.WriteToSpoolFileFirstTime", exception.Message, exception);
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CANNOT_CREATE_SPOOL_FILE);
                    }
                }
            }
            else if (mode == OracleSQLPlusSpoolCommandFileMode.APPEND)
            {
                if (!String.IsNullOrWhiteSpace(file))
                {
                    // AppendAllText in FileExtensions creates the file if it is missing.
                    FileExtensions.AppendAllText(file, text.ToString());
                }
            }

            else
            {
                // In CREATE mode an existing file is an error. The header flag is reset because
                // the header text in the local buffer is discarded with the exception.
                if (File.Exists(file))
                {
                    // When file already exists the in the db dev for codex no new line header is being generated
                    HTMLHeaderTagSpooled = false;
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SPOOL_FILE_NAME_ALREADY_EXIST);
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(file))
                    {
                        FileExtensions.AppendAllText(file, text.ToString());
                    }
                }
            }
            // Empties the caller's buffer after the write.
            text.Clear();
        }

        internal override string StoreString
        {
            // An empty string makes STORE SET skip this variable, since blank store strings are
            // left out.
            get { return string.Empty; }
        }

        public void Dispose()
        {
        }
    }
}
