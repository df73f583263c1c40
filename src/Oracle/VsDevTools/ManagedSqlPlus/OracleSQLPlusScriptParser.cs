/*
 * Reads a script as a list of lines with a cursor that each call to Next advances. Next skips
 * blank space and takes a comment-only stretch as a command of its own. Otherwise it classifies
 * the text after any leading comments by its first words, then reads a SQL or PL/SQL statement to
 * its terminator, or a SQL*Plus command to the end of its continued line. The terminator settings
 * are read from the session at each check rather than cached. Parse and SymbolParse reset the
 * cursor and call Next until the end; SymbolParse then scans the CREATE commands for named units
 * and their methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using ZalraNia.Services.CodeNavigation.Contracts;
using ZalraNia.Services.Workspace.Contracts;
using SharedHelper = Oracle.Tools.Shared.ManagedSqlPlus.OracleSQLPlusHelper;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Splits a script into SQL, PL/SQL and SQL*Plus commands the way SQL*Plus reads it: a SQL statement ends with the
    /// SQLTERMINATOR at the end of a line, a line holding only "/", a line holding only the BLOCKTERMINATOR or (with
    /// SQLBLANKLINES OFF) a blank line; a PL/SQL block or stored unit ends only with "/" or the BLOCKTERMINATOR on a line
    /// of its own; a SQL*Plus command ends at the end of its line (a trailing "-" continues it). Each command is
    /// classified with the statement tables of OracleSQLPlusSQLStatementTypes. In ParseAndExecute mode the session reads
    /// one command at a time with Next(), so that SET commands of the script change how the rest of it is read.
    /// </summary>
    internal class OracleSQLPlusScriptParser : OracleSQLPlusIScriptParser
    {
        private const char CONTINUATION_CHAR = '-';

        /// <summary>
        /// Captures the type, the optional schema and the name of CREATE [OR REPLACE] [AND
        /// RESOLVE|COMPILE] [NOFORCE] JAVA SOURCE|RESOURCE|CLASS NAMED. A name is either
        /// double-quoted or a run of word, $ and # characters.
        /// </summary>
        private static readonly Regex s_JavaSourceRegex = new Regex(
            @"^\s*CREATE\s+(OR\s+REPLACE\s+)?(AND\s+(RESOLVE|COMPILE)\s+)?(NOFORCE\s+)?JAVA\s+(?<type>SOURCE|RESOURCE|CLASS)\s+NAMED\s+" +
            @"((?<schema>""[^""]+""|[\w$#]+)\s*\.\s*)?(?<name>""[^""]+""|[\w$#]+)",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Finds every PROCEDURE or FUNCTION keyword followed by a name anywhere in a line. It is
        /// applied to package and type lines after their comments are blanked.
        /// </summary>
        private static readonly Regex s_MethodRegex = new Regex(
            @"\b(?<kind>PROCEDURE|FUNCTION)\s+(?<name>""[^""]+""|[\w$#]+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex s_LineComments = new Regex(@"--.*$|/\*.*?\*/", RegexOptions.CultureInvariant);

        private readonly OracleSQLPlusSession m_Session;
        private ScriptSourceType m_SourceType;
        private List<string> m_Lines = new List<string>();
        /// <summary>
        /// m_Line and m_Column form the cursor where the next command starts. Every read method
        /// leaves them just past what it consumed.
        /// </summary>
        private int m_Line;
        private int m_Column;
        private bool m_Disposed;

        /// <summary>
        /// Creates a parser of a script for a session; the session's terminators and settings are read as the script is read
        /// </summary>
        public OracleSQLPlusScriptParser(string script, OracleSQLPlusSession session, WorkingMode workingMode, ScriptSourceType sourceType)
        {
            m_Session = session;
            WorkingMode = workingMode;
            Reset(script, sourceType);
        }

        /// <summary>
        /// Parse only, or parse one command at a time as the session runs them
        /// </summary>
        public WorkingMode WorkingMode { get; set; }

        #region Settings of the session

        /// <summary>
        /// With no session or no SQLTERMINATOR setting, the terminator is on and is the semicolon
        /// constant. Since these are evaluated on each use, a SET earlier in the script affects how
        /// the next command is read.
        /// </summary>
        private bool SqlTerminatorOn => m_Session == null || m_Session.SET_SQLTERMINATOR == null || m_Session.SET_SQLTERMINATOR.On;

        private string SqlTerminator => m_Session?.SET_SQLTERMINATOR?.SpecialCharacter ?? OracleSQLPlusScriptParserConstantStrings.m_cStrSemicolon;

        private bool BlockTerminatorOn => m_Session == null || m_Session.SET_BLOCKTERMINATOR == null || m_Session.SET_BLOCKTERMINATOR.On;

        private string BlockTerminator => m_Session?.SET_BLOCKTERMINATOR?.SpecialCharacter ?? OracleSQLPlusScriptParserConstantStrings.m_cStrDot;

        /// <summary>
        /// SQLBLANKLINES counts as off unless a setting exists and is on, so by default a blank
        /// line ends a SQL statement.
        /// </summary>
        private bool SqlBlankLines => m_Session?.SET_SQLBLANKLINES != null && m_Session.SET_SQLBLANKLINES.IsOn;

        /// <summary>
        /// Null when CMDSEP is off or unset, and null disables splitting a line on a separator.
        /// </summary>
        private string CommandSeparator => m_Session?.SET_CMDSEP != null && m_Session.SET_CMDSEP.On ? m_Session.SET_CMDSEP.SpecialCharacter : null;

        #endregion

        #region OracleSQLPlusIScriptParser

        /// <summary>
        /// Splits a script text into its commands
        /// </summary>
        public List<OracleSQLPlusISQLCommand> Parse(string script)
        {
            return Parse(script, ScriptSourceType.Text);
        }

        /// <summary>
        /// Splits a script into its commands
        /// </summary>
        public List<OracleSQLPlusISQLCommand> Parse(string script, ScriptSourceType source)
        {
            // Reset restarts the cursor, so Parse reads the whole new script whatever earlier
            // calls to Next consumed.
            Reset(script, source);
            List<OracleSQLPlusISQLCommand> commands = new List<OracleSQLPlusISQLCommand>();
            OracleSQLPlusISQLCommand command;
            while ((command = Next()) != null)
            {
                commands.Add(command);
            }

            return commands;
        }

        /// <summary>
        /// Reads the next command of the script; null at its end
        /// </summary>
        public OracleSQLPlusISQLCommand Next()
        {
            SkipBlankLines();
            if (m_Line >= m_Lines.Count)
            {
                return null;
            }

            int startLine = m_Line;
            int startColumn = m_Column;
            string firstLine = m_Lines[startLine].Substring(startColumn);
            // The indentation is moved into startColumn, so both the command text and its start
            // column begin at the first non-blank character.
            int indent = firstLine.Length - firstLine.TrimStart().Length;
            startColumn += indent;
            firstLine = firstLine.Substring(indent);

            OracleSQLPlusSQLCommand command;
            int endLine;
            string text;
            string terminator = string.Empty;

            if (IsCommentOnly(startLine, startColumn, out endLine, out int endColumn))
            {
                command = NewCommand(firstLine.StartsWith(OracleSQLPlusScriptParserConstantStrings.m_cStrHyphenHyphen) ? "--" : "/*");
                text = GetText(startLine, startColumn, endLine, endColumn);
                MoveTo(endLine, endColumn);
            }
            else
            {
                string classifyText = SkipLeadingComments(startLine, startColumn);
                command = Classify(classifyText);
                if (command.StmtType == OracleSQLPlusStmtType.G_C_SQL || command.StmtType == OracleSQLPlusStmtType.G_C_PLSQL)
                {
                    // runnable comes back false when a blank line or the block terminator ended
                    // the statement rather than ";" or "/".
                    text = ReadStatement(startLine, startColumn, command.StmtType == OracleSQLPlusStmtType.G_C_PLSQL, out endLine, out terminator, out bool runnable);
                    command.Runnable = runnable;
                    // Bind names are not collected for CREATE statements.
                    if (!command.CreateCmd)
                    {
                        command.Binds = GetBinds(text);
                    }
                }
                else
                {
                    text = ReadSqlPlusCommand(startLine, startColumn, command.IsCMDSEPSupported, out endLine);
                }
            }

            command.OrigSQL = text;
            // OrigSQL keeps trailing blanks and line breaks, and a slash-terminated statement ends
            // with a newline there. ModifiedSQL drops them.
            command.ModifiedSQL = text.TrimEnd();
            command.StatementTerminator = terminator;
            command.StartLine = startLine;
            command.EndLine = endLine;
            command.AbsoluteStartColumn = startColumn;
            // AbsoluteStartLine is one-based, while StartLine stays zero-based for the symbol
            // ranges.
            command.AbsoluteStartLine = startLine + 1;
            command.ObjectType = GetObjectType(command);
            command.Id = Guid.NewGuid().ToString();
            if (m_SourceType == ScriptSourceType.File && m_Session != null)
            {
                command.ScriptPath = m_Session.CurrentExecutingScriptName;
            }

            return command;
        }

        /// <summary>
        /// The named units of a script (procedures, functions, packages and their methods, triggers, types, tables...)
        /// with their ranges
        /// </summary>
        public List<SymbolInformationResponse> SymbolParse(string scriptContents)
        {
            List<SymbolInformationResponse> symbols = new List<SymbolInformationResponse>();
            foreach (OracleSQLPlusISQLCommand command in Parse(scriptContents))
            {
                if (!command.CreateCmd)
                {
                    continue;
                }

                // The Java pattern is tried first, and the shared CREATE parser is used only when
                // it yields no name.
                Tuple<string, string, string> created = ParseJavaSourceOrResource(command.SQLOrig);
                if (string.IsNullOrEmpty(created.Item3))
                {
                    created = SharedHelper.ParseCreate(command.SQLOrig);
                }

                if (string.IsNullOrEmpty(created.Item3))
                {
                    continue;
                }

                string name = OracleSQLPlusHelper.TrimIdentifier(created.Item3);
                // The unit's range runs from the statement's start column to the end of its last
                // line, with no container.
                symbols.Add(NewSymbol(name, GetSymbolKind(created.Item1), null, command.StartLine, command.AbsoluteStartColumn,
                    command.EndLine, m_Lines[command.EndLine].Length));

                string objectType = created.Item1.ToUpperInvariant();
                // Object types starting with PACKAGE or TYPE are also scanned for their member
                // procedures and functions.
                if (objectType.StartsWith("PACKAGE") || objectType.StartsWith("TYPE"))
                {
                    AddMethods(symbols, name, command);
                }
            }

            return symbols;
        }

        #endregion

        #region Statics

        /// <summary>
        /// The option a SET command sets: ECHO for "SET ECHO ON"; empty when there is none
        /// </summary>
        internal static string ParseSetCommandToken(string commandText)
        {
            if (string.IsNullOrWhiteSpace(commandText))
            {
                return string.Empty;
            }

            // The text is split into at most three parts, so everything after the option stays one
            // piece. "SET ECHO ON" splits into SET, ECHO and ON, and ECHO is returned.
            string[] words = commandText.Trim().Split(new char[] { ' ', '\t', '\r', '\n' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || !words[0].Equals(OracleSQLPlusScriptParserConstantStrings.m_cStrSet, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }

            return words[1];
        }

        /// <summary>
        /// The statement subtype of a SET option given as written (abbreviations allowed); null for an unknown option
        /// </summary>
        internal static OracleSQLPlusStmtSubType? GetSetCommandSubType(string token)
        {
            OracleSQLPlusSQLCommand command = FindSetCommand(token);
            return command?.StmtSubType;
        }

        /// <summary>
        /// Object type (SOURCE, RESOURCE, CLASS), schema and name of a CREATE JAVA ... NAMED statement; empty otherwise
        /// </summary>
        internal static Tuple<string, string, string> ParseJavaSourceOrResource(string commandText)
        {
            Match match = s_JavaSourceRegex.Match(commandText ?? string.Empty);
            if (!match.Success)
            {
                return new Tuple<string, string, string>(string.Empty, string.Empty, string.Empty);
            }

            // The type gets the prefix JAVA, as in "JAVA SOURCE". A schema that was not written
            // comes back empty.
            return new Tuple<string, string, string>("JAVA " + match.Groups["type"].Value.ToUpperInvariant(), match.Groups["schema"].Value, match.Groups["name"].Value);
        }

        #endregion

        #region Classification

        private static OracleSQLPlusSQLCommand NewCommand(string key)
        {
            return OracleSQLPlusSQLStatementTypes.NoSpaceRequiredTokens[key];
        }

        /// <summary>
        /// Classifies a command by its first words with the statement tables
        /// </summary>
        private OracleSQLPlusSQLCommand Classify(string text)
        {
            string lower = text.ToLowerInvariant();

            // Hint tokens are checked before every other rule, as prefixes of the whole lowercased
            // text.
            foreach (string hint in OracleSQLPlusSQLStatementTypes.HintTokens.Keys)
            {
                if (lower.StartsWith(hint))
                {
                    return OracleSQLPlusSQLStatementTypes.HintTokens[hint];
                }
            }

            string firstLine = lower.Split('\n')[0].Trim();
            // A first line holding only the SQL terminator, or only a block terminator other than
            // ".", is a terminator command. When both match, the SQL terminator's entry is used.
            if (firstLine.Length > 0 && (firstLine == SqlTerminator || (firstLine == BlockTerminator && BlockTerminator != ".")))
            {
                return OracleSQLPlusSQLStatementTypes.TerminatorTokens[firstLine == SqlTerminator ? "sqlT" : "blo"];
            }

            List<string> words = GetWords(lower, 8);
            // Text with no leading word, or starting with a non-identifier character, is matched
            // by the longest key among the tokens that need no following space. If both "@" and
            // "@@" were keys, "@@x" would pick "@@".
            if (words.Count == 0 || !IsIdentifierChar(lower[0]))
            {
                string key = null;
                foreach (string token in OracleSQLPlusSQLStatementTypes.NoSpaceRequiredTokens.Keys)
                {
                    if (lower.StartsWith(token) && (key == null || token.Length > key.Length))
                    {
                        key = token;
                    }
                }

                return key != null ? OracleSQLPlusSQLStatementTypes.NoSpaceRequiredTokens[key] : Unknown();
            }

            if (words[0] == OracleSQLPlusScriptParserConstantStrings.m_cStrSet)
            {
                return ClassifySet(words);
            }

            if (words[0] == OracleSQLPlusScriptParserConstantStrings.m_cStrCreate)
            {
                return ClassifyCreate(words);
            }

            if (Regex.IsMatch(words[0], "^[0-9]+$"))
            {
                // "n" and "n text": CHANGE makes line n of the buffer current, or replaces it
                return new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_CHANGE, OracleSQLPlusStmtResultType.G_R_NONE);
            }

            // Other commands are looked up by their first word alone, and an unmatched word yields
            // an unknown SQL*Plus command.
            return OracleSQLPlusSQLStatementTypes.SpaceRequiredTokens[words[0]] ?? Unknown();
        }

        private static OracleSQLPlusSQLCommand Unknown()
        {
            return new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_UNKNOWN, OracleSQLPlusStmtResultType.G_R_UNKNOWN);
        }

        /// <summary>
        /// SET ROLE, SET TRANSACTION and SET CONSTRAINT(S) are SQL; the SQL*Plus SET options go to the SET command,
        /// which handles one or several options; an unknown option stays a SET of unknown option
        /// </summary>
        private static OracleSQLPlusSQLCommand ClassifySet(List<string> words)
        {
            OracleSQLPlusSQLCommand option = words.Count > 1 ? FindSetCommand(words[1]) : null;
            if (option == null)
            {
                return OracleSQLPlusSQLStatementTypes.HalfRecognizedMultiToken[OracleSQLPlusScriptParserConstantStrings.m_cStrSet];
            }

            // An option whose entry is not a SQL*Plus command, one of the SQL forms of SET, is
            // returned as is. Every SQL*Plus option collapses into one generic SET command.
            if (option.StmtType != OracleSQLPlusStmtType.G_C_SQLPLUS)
            {
                return option;
            }

            return new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQLPLUS, OracleSQLPlusStmtSubType.G_S_SET, OracleSQLPlusStmtResultType.G_R_NONE);
        }

        private static OracleSQLPlusSQLCommand FindSetCommand(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }

            string lower = token.Trim().ToLowerInvariant();
            string found = null;
            foreach (string key in OracleSQLPlusSQLStatementTypes.SetCommands.Keys)
            {
                string option = key.ToLowerInvariant();
                // The token must start with the key, and the longest such key wins. If the keys
                // held "ser" and "serverout", the token "serveroutput" would match "serverout".
                if (lower.StartsWith(option) && (found == null || option.Length > found.Length))
                {
                    found = key;
                }
            }

            return found == null ? null : OracleSQLPlusSQLStatementTypes.SetCommands[found];
        }

        /// <summary>
        /// CREATE statements are looked up by their first words written together (createorreplacepackagebody)
        /// </summary>
        private static OracleSQLPlusSQLCommand ClassifyCreate(List<string> words)
        {
            string key = string.Empty;
            string found = null;
            // Words are joined one at a time and the longest join found in the table is kept.
            // "create or replace package body" tries create, createor, createorreplace and so on,
            // and keeps the last hit. Classify passes at most eight words.
            foreach (string word in words)
            {
                key += word;
                if (OracleSQLPlusSQLStatementTypes.MultiToken.ContainsKey(key))
                {
                    found = key;
                }
            }

            return found != null ? OracleSQLPlusSQLStatementTypes.MultiToken[found]
                : OracleSQLPlusSQLStatementTypes.HalfRecognizedMultiToken[OracleSQLPlusScriptParserConstantStrings.m_cStrCreate];
        }

        private static List<string> GetWords(string text, int count)
        {
            List<string> words = new List<string>();
            int i = 0;
            // Reading stops at the requested count, or at the first character that is neither
            // blank nor part of an identifier, so "(" ends the word list.
            while (words.Count < count && i < text.Length)
            {
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                {
                    i++;
                }

                int start = i;
                while (i < text.Length && IsIdentifierChar(text[i]))
                {
                    i++;
                }

                if (i == start)
                {
                    break;
                }

                words.Add(text.Substring(start, i - start));
            }

            return words;
        }

        private static bool IsIdentifierChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
        }

        /// <summary>
        /// "Table" for CREATE TABLE, "Package body" for CREATE PACKAGE BODY, "Session" for ALTER SESSION, as the feedback reads
        /// </summary>
        private static string GetObjectType(OracleSQLPlusSQLCommand command)
        {
            string type = string.Empty;
            switch (command.StmtSubType)
            {
                case OracleSQLPlusStmtSubType.G_S_DROP:
                case OracleSQLPlusStmtSubType.G_S_ALTER:
                case OracleSQLPlusStmtSubType.G_S_TRUNCATE:
                case OracleSQLPlusStmtSubType.G_S_ANALYZE:
                    // For DROP, ALTER, TRUNCATE and ANALYZE the type is the second word. It is
                    // joined with BODY or with "view" after "materialized", and after PUBLIC the
                    // third word replaces it. "drop public synonym s" gives Synonym, and "alter
                    // package body p" gives Package body.
                    List<string> words = GetWords(command.ModifiedSQL.ToLowerInvariant(), 4);
                    type = words.Count > 1 ? words[1] : string.Empty;
                    if (words.Count > 2 && (words[2] == OracleSQLPlusScriptParserConstantStrings.m_cStrBody || (type == "materialized" && words[2] == "view")))
                    {
                        type += " " + words[2];
                    }
                    else if (type == "public" && words.Count > 2)
                    {
                        type = words[2];
                    }
                    break;
                default:
                    if (command.CreateCmd)
                    {
                        // Every Java unit reads as Java. Other CREATE types come from the shared
                        // parser, with runs of whitespace collapsed to one space.
                        type = ParseJavaSourceOrResource(command.ModifiedSQL).Item3.Length > 0 ? "Java" : SharedHelper.ParseCreate(command.ModifiedSQL).Item1;
                        type = Regex.Replace(type, @"\s+", " ");
                    }
                    break;
            }

            type = type.ToLowerInvariant();
            // Only the first letter is capitalized, so "materialized view" becomes "Materialized
            // view".
            return type.Length > 0 ? char.ToUpperInvariant(type[0]) + type.Substring(1) : type;
        }

        #endregion

        #region Reading

        /// <summary>
        /// The names of the bind variables (":name") of a SQL statement or PL/SQL block, each once
        /// </summary>
        internal static List<object> GetBinds(string text)
        {
            List<object> binds = new List<object>();
            List<LexerToken> tokens = LexerToken.parse(text);
            // A bind is a ":" token immediately followed by an identifier token, with no gap
            // between them, so ": a" is not a bind. Names are compared without case, so ":a" and
            // ":A" count once and the first spelling is kept.
            for (int i = 0; i + 1 < tokens.Count; i++)
            {
                LexerToken name = tokens[i + 1];
                if (tokens[i].content == ":" && name.begin == tokens[i].end && name.type == Oracle.Tools.Shared.Stackparser.Token.IDENTIFIER &&
                    !binds.Exists(bind => string.Equals((string)bind, name.content, StringComparison.OrdinalIgnoreCase)))
                {
                    binds.Add(name.content);
                }
            }

            return binds;
        }

        private void Reset(string script, ScriptSourceType sourceType)
        {
            m_SourceType = sourceType;
            // Every line ending becomes "\n" before the split, so \r\n, \r and \n scripts give the
            // same lines. GetText rejoins them with Environment.NewLine.
            m_Lines = new List<string>((script ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'));
            m_Line = 0;
            m_Column = 0;
        }

        private void MoveTo(int line, int column)
        {
            // When only whitespace follows the column, the cursor moves to the start of the next
            // line; otherwise it stays just after the consumed part.
            if (column >= m_Lines[line].Length || m_Lines[line].Substring(column).Trim().Length == 0)
            {
                m_Line = line + 1;
                m_Column = 0;
            }
            else
            {
                m_Line = line;
                m_Column = column;
            }
        }

        private void SkipBlankLines()
        {
            // Math.Min keeps a column past the end of a short line from throwing.
            while (m_Line < m_Lines.Count && m_Lines[m_Line].Substring(Math.Min(m_Column, m_Lines[m_Line].Length)).Trim().Length == 0)
            {
                m_Line++;
                m_Column = 0;
            }
        }

        private string GetText(int startLine, int startColumn, int endLine, int endColumn)
        {
            if (startLine == endLine)
            {
                // endColumn is exclusive on the last line. On every earlier line the whole rest of
                // the line is taken.
                return m_Lines[startLine].Substring(startColumn, endColumn - startColumn);
            }

            StringBuilder text = new StringBuilder(m_Lines[startLine].Substring(startColumn));
            for (int i = startLine + 1; i < endLine; i++)
            {
                text.Append(Environment.NewLine).Append(m_Lines[i]);
            }

            return text.Append(Environment.NewLine).Append(m_Lines[endLine].Substring(0, endColumn)).ToString();
        }

        /// <summary>
        /// True when the text from the position is only comments up to the end of a line; their end is returned
        /// </summary>
        private bool IsCommentOnly(int line, int column, out int endLine, out int endColumn)
        {
            endLine = line;
            endColumn = column;
            string rest = m_Lines[line].Substring(column);
            if (rest.StartsWith(OracleSQLPlusScriptParserConstantStrings.m_cStrHyphenHyphen))
            {
                endColumn = m_Lines[line].Length;
                return true;
            }

            if (!rest.StartsWith(OracleSQLPlusScriptParserConstantStrings.m_cStrStartOfMultiLineComment)
                || rest.ToLowerInvariant().StartsWith("/*sqldev:"))
            {
                return false;
            }

            int close = rest.IndexOf(OracleSQLPlusScriptParserConstantStrings.m_cStrEndOfMultiLineComment, 2, StringComparison.Ordinal);
            int current = line;
            int offset = column;
            while (close < 0 && current + 1 < m_Lines.Count)
            {
                current++;
                offset = 0;
                close = m_Lines[current].IndexOf(OracleSQLPlusScriptParserConstantStrings.m_cStrEndOfMultiLineComment, StringComparison.Ordinal);
            }

            endLine = current;
            endColumn = close < 0 ? m_Lines[current].Length : offset + close + 2;
            return m_Lines[endLine].Substring(endColumn).Trim().Length == 0;
        }

        /// <summary>
        /// The text of a command from its start, without the comments that lead it
        /// </summary>
        private string SkipLeadingComments(int line, int column)
        {
            // Classification sees the command's first line and at most eight more.
            int last = Math.Min(line + 8, m_Lines.Count - 1);
            string text = GetText(line, column, last, m_Lines[last].Length);
            while (true)
            {
                int end = text.StartsWith(OracleSQLPlusScriptParserConstantStrings.m_cStrHyphenHyphen) ? text.IndexOf('\n')
                    : text.StartsWith(OracleSQLPlusScriptParserConstantStrings.m_cStrStartOfMultiLineComment)
                        ? text.IndexOf(OracleSQLPlusScriptParserConstantStrings.m_cStrEndOfMultiLineComment, 2, StringComparison.Ordinal) + 1 : -1;
                if (end <= 0)
                {
                    return text;
                }

                text = text.Substring(end + 1).TrimStart();
            }
        }

        /// <summary>
        /// Reads a SQL statement or PL/SQL block to its terminator; a blank line (SQLBLANKLINES OFF) or the
        /// BLOCKTERMINATOR ends it without running it
        /// </summary>
        private string ReadStatement(int startLine, int startColumn, bool isBlock, out int endLine, out string terminator, out bool runnable)
        {
            terminator = string.Empty;
            runnable = true;
            bool inComment = false;
            char quote = '\0';
            char qClose = '\0';
            int line = startLine;
            int column = startColumn;

            // Comment and quote state carry from one line to the next, and the column is reset to
            // 0 after the first line.
            for (; line < m_Lines.Count; line++, column = 0)
            {
                string current = m_Lines[line];
                string trimmed = current.Trim();
                // Whole-line terminators are checked only on lines after the first, and only
                // outside comments and quotes, so a "/" line inside a multi-line string does not
                // end the statement.
                if (line > startLine && !inComment && quote == '\0')
                {
                    if (trimmed == OracleSQLPlusScriptParserConstantStrings.m_cStrForwardSlash)
                    {
                        endLine = line;
                        terminator = OracleSQLPlusScriptParserConstantStrings.m_cStrForwardSlash;
                        m_Line = line + 1;
                        m_Column = 0;
                        // The "/" line is left out of the text, which instead ends with a line
                        // break.
                        return GetText(startLine, startColumn, line - 1, m_Lines[line - 1].Length) + Environment.NewLine;
                    }

                    // The block terminator, when it is on, ends both SQL and PL/SQL, while a blank
                    // line ends only SQL and only with SQLBLANKLINES OFF. Either way the text
                    // stops at the previous line and the statement is marked not runnable. For a
                    // blank line, endLine is that previous line.
                    if ((BlockTerminatorOn && trimmed == BlockTerminator) || (!isBlock && !SqlBlankLines && trimmed.Length == 0))
                    {
                        endLine = trimmed.Length == 0 ? line - 1 : line;
                        terminator = trimmed;
                        runnable = false;
                        m_Line = line + 1;
                        m_Column = 0;
                        return GetText(startLine, startColumn, line - 1, m_Lines[line - 1].Length);
                    }
                }

                int lastCode = -1;
                for (int i = column; i < current.Length; i++)
                {
                    char c = current[i];
                    if (inComment)
                    {
                        if (c == '*' && i + 1 < current.Length && current[i + 1] == '/')
                        {
                            inComment = false;
                            i++;
                        }
                    }
                    else if (quote != '\0')
                    {
                        // A q-quote closes only on its closing character followed by an
                        // apostrophe, so q'[it's]' ends at "]'". Other quotes close on the same
                        // character, and a doubled '' opens again at once.
                        if (qClose != '\0' ? (c == qClose && i + 1 < current.Length && current[i + 1] == '\'') : c == quote)
                        {
                            i += qClose != '\0' ? 1 : 0;
                            quote = qClose = '\0';
                            lastCode = i;
                        }
                    }
                    else if (c == '-' && i + 1 < current.Length && current[i + 1] == '-')
                    {
                        // A -- comment ends the scan of the line, so nothing after it can count as
                        // a terminator.
                        break;
                    }
                    else if (c == '/' && i + 1 < current.Length && current[i + 1] == '*')
                    {
                        inComment = true;
                        i++;
                    }
                    else if ((c == 'q' || c == 'Q') && i + 2 < current.Length && current[i + 1] == '\'' && (i == 0 || !IsIdentifierChar(current[i - 1])))
                    {
                        quote = '\'';
                        qClose = GetQuoteClose(current[i + 2]);
                        i += 2;
                    }
                    else if (c == '\'' || c == '"')
                    {
                        quote = c;
                    }
                    else if (!char.IsWhiteSpace(c))
                    {
                        // lastCode is the last code character outside strings and comments, so a
                        // terminator followed by a -- comment still counts.
                        lastCode = i;
                    }
                }

                // Only SQL ends at the SQL terminator, and the code up to lastCode must end with
                // it. "select 1 from dual; -- done" ends here, and the returned text stops before
                // the ";".
                if (!isBlock && SqlTerminatorOn && !inComment && quote == '\0' && lastCode >= 0
                    && current.Substring(0, lastCode + 1).EndsWith(SqlTerminator, StringComparison.Ordinal))
                {
                    endLine = line;
                    terminator = SqlTerminator;
                    m_Line = line + 1;
                    m_Column = 0;
                    return GetText(startLine, startColumn, line, lastCode + 1 - SqlTerminator.Length);
                }
            }

            // Without a terminator, the statement runs to the end of the script less its trailing
            // blank lines, and the cursor moves past the end.
            endLine = m_Lines.Count - 1;
            while (endLine > startLine && m_Lines[endLine].Trim().Length == 0)
            {
                endLine--;
            }

            m_Line = m_Lines.Count;
            m_Column = 0;
            return GetText(startLine, startColumn, endLine, m_Lines[endLine].Length);
        }

        /// <summary>
        /// Brackets close with their counterpart, and any other character closes itself, as in
        /// q'!text!'.
        /// </summary>
        private static char GetQuoteClose(char open)
        {
            switch (open)
            {
                case '[': return ']';
                case '{': return '}';
                case '(': return ')';
                case '<': return '>';
                default: return open;
            }
        }

        /// <summary>
        /// Reads a SQL*Plus command: its line and the lines it continues on with a trailing "-", up to the
        /// command separator when SET CMDSEP is on
        /// </summary>
        private string ReadSqlPlusCommand(int startLine, int startColumn, bool cmdsepSupported, out int endLine)
        {
            int line = startLine;
            string separator = cmdsepSupported ? CommandSeparator : null;
            string current = m_Lines[line].Substring(startColumn);
            if (!string.IsNullOrEmpty(separator))
            {
                // With CMDSEP on, the command ends at the first separator outside quotes. The
                // cursor stays on the same line just after the separator, so the rest becomes the
                // next command, and no continuation lines are joined in that case.
                int index = IndexOutsideQuotes(current, separator);
                if (index >= 0)
                {
                    endLine = line;
                    m_Line = line;
                    m_Column = startColumn + index + separator.Length;
                    return current.Substring(0, index);
                }
            }

            StringBuilder text = new StringBuilder(current);
            // Each line ending in "-" pulls in the next one, and a "-" on the script's last line
            // has nothing to join.
            while (current.TrimEnd().EndsWith(CONTINUATION_CHAR.ToString()) && line + 1 < m_Lines.Count)
            {
                line++;
                current = m_Lines[line];
                text.Append(Environment.NewLine).Append(current);
            }

            endLine = line;
            m_Line = line + 1;
            m_Column = 0;
            return text.ToString();
        }

        private static int IndexOutsideQuotes(string text, string value)
        {
            char quote = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                if (quote != '\0')
                {
                    // A quote closes on the same character, so a doubled quote closes and reopens
                    // and stays balanced.
                    quote = text[i] == quote ? '\0' : quote;
                }
                else if (text[i] == '\'' || text[i] == '"')
                {
                    quote = text[i];
                }
                else if (string.CompareOrdinal(text, i, value, 0, value.Length) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        #endregion

        #region Symbols

        private static SymbolInformationResponse NewSymbol(string name, int kind, string container, int startLine, int startColumn, int endLine, int endColumn)
        {
            return new SymbolInformationResponse
            {
                Name = name,
                Kind = kind,
                ContainerName = container,
                Range = new TextRangeStartAtZero(new TextPositionStartAtZero(startLine, startColumn), new TextPositionStartAtZero(endLine, endColumn))
            };
        }

        /// <summary>
        /// LSP symbol kinds: 2 module (package), 5 class (type), 6 method, 12 function, 8 field (trigger), 13 variable
        /// </summary>
        private static int GetSymbolKind(string objectType)
        {
            // Kinds returned: package 2, type 5, procedure 6, function 12, trigger 24, anything
            // else 13.
            string type = objectType.ToUpperInvariant();
            if (type.StartsWith("PACKAGE")) return 2;
            if (type.StartsWith("TYPE")) return 5;
            if (type.StartsWith("PROCEDURE")) return 6;
            if (type.StartsWith("FUNCTION")) return 12;
            if (type.StartsWith("TRIGGER")) return 24;
            return 13;
        }

        /// <summary>
        /// The procedures and functions declared in a package or type, each with the range of its declaring line
        /// </summary>
        private void AddMethods(List<SymbolInformationResponse> symbols, string container, OracleSQLPlusISQLCommand command)
        {
            // Scanning starts on the line after the CREATE line, so a method declared on that line
            // is not found. Comments are blanked with spaces of equal length, so match positions
            // remain columns of the original line.
            for (int line = command.StartLine + 1; line <= command.EndLine; line++)
            {
                string code = s_LineComments.Replace(m_Lines[line], match => new string(' ', match.Length));
                foreach (Match match in s_MethodRegex.Matches(code))
                {
                    symbols.Add(NewSymbol(OracleSQLPlusHelper.TrimIdentifier(match.Groups["name"].Value),
                        match.Groups["kind"].Value.Equals("FUNCTION", StringComparison.OrdinalIgnoreCase) ? 12 : 6,
                        container, line, match.Index, line, m_Lines[line].Length));
                }
            }
        }

        #endregion

        /// <summary>
        /// Releases the script text
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                // Only the lines are released. A later Next sees an empty list and returns null,
                // and Parse refills the list through Reset.
                m_Lines = new List<string>();
                m_Disposed = true;
            }
        }
    }
}
