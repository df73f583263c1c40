using System;
using System.Collections.Generic;

namespace Oracle.Tools.Shared.Stackparser
{
    /// <summary>
    /// One token of SQL, PL/SQL or SQL*Plus text: its kind, its text and where it stands in the parsed text.
    /// begin and end are offsets into the parsed text (end exclusive, so content is text.Substring(begin, end - begin));
    /// line and linePos are the 0-based line and column of the token's first character.
    /// </summary>
    public class LexerToken
    {
        /// <summary>
        /// The token kinds the stack parser compares with, as LexerToken.Token.WS and so on.
        /// </summary>
        public static class Token
        {
            /// <summary>Whitespace.</summary>
            public const Stackparser.Token WS = Stackparser.Token.WS;

            /// <summary>A /* */ comment.</summary>
            public const Stackparser.Token COMMENT = Stackparser.Token.COMMENT;

            /// <summary>A -- comment.</summary>
            public const Stackparser.Token LINE_COMMENT = Stackparser.Token.LINE_COMMENT;
        }

        #region private data members
        // Compound delimiters of SQL and PL/SQL; any other character is an operation of its own
        private static readonly string[] m_operators = { "||", ":=", "=>", "..", "<=", ">=", "<>", "!=", "^=", "~=", "**", "<<", ">>" };
        #endregion private data members

        /// <summary>The kind of the token.</summary>
        public Stackparser.Token type;

        /// <summary>The text of the token as written, quotes and comment marks included.</summary>
        public string content;

        /// <summary>Offset of the token's first character in the parsed text.</summary>
        public int begin;

        /// <summary>Offset just past the token's last character in the parsed text.</summary>
        public int end;

        /// <summary>0-based line of the token's first character.</summary>
        public int line;

        /// <summary>0-based column of the token's first character within its line.</summary>
        public int linePos;

        /// <summary>
        /// The tokens of the text without whitespace and comments.
        /// </summary>
        public static List<LexerToken> parse(string text)
        {
            return parse(text, false, false);
        }

        /// <summary>
        /// The tokens of the text; whitespace and comments are kept when keepWSandComments is set.
        /// </summary>
        public static List<LexerToken> parse(string text, bool keepWSandComments)
        {
            return parse(text, keepWSandComments, false);
        }

        /// <summary>
        /// The tokens of the text; whitespace and comments are kept when keepWSandComments is set, and with
        /// sqlPlusVariables the SQL*Plus variables &amp;name, &amp;&amp;name and :name are single IDENTIFIER tokens.
        /// </summary>
        public static List<LexerToken> parse(string text, bool keepWSandComments, bool sqlPlusVariables)
        {
            return Lex(text, keepWSandComments, keepWSandComments, sqlPlusVariables);
        }

        /// <summary>
        /// The tokens of the text; whitespace and comments are kept when keepWSandComments is set.
        /// </summary>
        public static IList<LexerToken> tokenize(string text, bool keepWSandComments)
        {
            return parse(text, keepWSandComments, false);
        }

        /// <summary>
        /// The tokens of the text with whitespace but without comments.
        /// </summary>
        public static List<LexerToken> ParseWithSpacesWithoutComments(string text)
        {
            return Lex(text, true, false, false);
        }

        /// <summary>
        /// Never returns null: null or empty text gives an empty list. Every ScanToken result lies
        /// past pos, so the loop always ends, and the kept tokens never overlap.
        /// </summary>
        private static List<LexerToken> Lex(string text, bool keepWS, bool keepComments, bool sqlPlusVariables)
        {
            List<LexerToken> tokens = new List<LexerToken>();
            if (string.IsNullOrEmpty(text))
            {
                return tokens;
            }
            int line = 0;
            int lineStart = 0;
            int pos = 0;
            while (pos < text.Length)
            {
                Stackparser.Token kind;
                // Whitespace and comments are always scanned, even when dropped, so that begin,
                // end, line and linePos of the kept tokens still point into the full text.
                int stop = ScanToken(text, pos, sqlPlusVariables, out kind);
                if ((kind != Stackparser.Token.WS || keepWS) &&
                    ((kind != Stackparser.Token.COMMENT && kind != Stackparser.Token.LINE_COMMENT) || keepComments))
                {
                    tokens.Add(new LexerToken
                    {
                        type = kind,
                        content = text.Substring(pos, stop - pos),
                        begin = pos,
                        end = stop,
                        line = line,
                        linePos = pos - lineStart
                    });
                }
                for (; pos < stop; pos++)
                {
                    if (text[pos] == '\n' || (text[pos] == '\r' && (pos + 1 == text.Length || text[pos + 1] != '\n')))
                    {
                        line++;
                        lineStart = pos + 1;
                    }
                }
            }
            return tokens;
        }

        // Returns the offset just past the token that starts at pos, and its kind
        private static int ScanToken(string text, int pos, bool sqlPlusVariables, out Stackparser.Token kind)
        {
            char c = text[pos];
            int next = pos + 1;
            if (char.IsWhiteSpace(c))
            {
                // a whitespace token ends with the line break it meets, so that no token of it spans two lines
                kind = Stackparser.Token.WS;
                for (int i = pos; i < text.Length && char.IsWhiteSpace(text[i]); i++)
                {
                    if (text[i] == '\n' || text[i] == '\r')
                    {
                        // The line break, both characters of "\r\n", belongs to this token, so the
                        // next line starts a new whitespace token.
                        return (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ? i + 2 : i + 1;
                    }
                    next = i + 1;
                }
                return next;
            }
            if (c == '-' && At(text, next, '-'))
            {
                kind = Stackparser.Token.LINE_COMMENT;
                // The line break is left out of the comment and becomes the next whitespace token.
                // A comment on the last line runs to the end of the text.
                int stop = text.IndexOfAny(new[] { '\r', '\n' }, pos);
                return stop < 0 ? text.Length : stop;
            }
            if (c == '/' && At(text, next, '*'))
            {
                kind = Stackparser.Token.COMMENT;
                int stop = text.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                return stop < 0 ? text.Length : stop + 2;
            }
            if (c == '"')
            {
                kind = Stackparser.Token.DQUOTED_STRING;
                // The closing quote is the next '"'. Doubled quotes are not joined, so "a""b"
                // gives two tokens.
                int stop = text.IndexOf('"', next);
                return stop < 0 ? text.Length : stop + 1;
            }
            // This is tested before identifiers, so N'x', q'[x]' and nq'[x]' are single literals.
            // An n or q without a quote falls through to IDENTIFIER.
            int quote = StringLiteralQuote(text, pos);
            if (quote >= 0)
            {
                kind = Stackparser.Token.QUOTED_STRING;
                return (quote > pos && char.ToLowerInvariant(text[quote - 1]) == 'q') ? ScanAlternativeQuote(text, quote) : ScanQuotedString(text, quote);
            }
            if (char.IsDigit(c) || (c == '.' && next < text.Length && char.IsDigit(text[next])))
            {
                kind = Stackparser.Token.DIGITS;
                return ScanNumber(text, pos);
            }
            if (IsIdentifierStart(c))
            {
                kind = Stackparser.Token.IDENTIFIER;
                return ScanIdentifierPart(text, next);
            }
            if (sqlPlusVariables && (c == '&' || c == ':'))
            {
                // && is taken before &, and a digit may start the name, so &1, &&name and :name
                // are each one IDENTIFIER.
                int name = (c == '&' && At(text, next, '&')) ? next + 1 : next;
                if (name < text.Length && (IsIdentifierStart(text[name]) || char.IsDigit(text[name])))
                {
                    kind = Stackparser.Token.IDENTIFIER;
                    return ScanIdentifierPart(text, name);
                }
            }
            kind = Stackparser.Token.OPERATION;
            // All entries are two characters long, so their order does not matter. Any other
            // character is a one-character OPERATION.
            foreach (string op in m_operators)
            {
                if (string.CompareOrdinal(text, pos, op, 0, op.Length) == 0)
                {
                    return pos + op.Length;
                }
            }
            return next;
        }

        private static bool At(string text, int pos, char c)
        {
            return pos < text.Length && text[pos] == c;
        }

        private static bool IsIdentifierStart(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        private static int ScanIdentifierPart(string text, int pos)
        {
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '$' || text[pos] == '#'))
            {
                pos++;
            }
            return pos;
        }

        // The offset of the opening quote of a string literal starting at pos ('..', N'..', Q'..', NQ'..'), or -1
        private static int StringLiteralQuote(string text, int pos)
        {
            int i = pos;
            if (char.ToLowerInvariant(text[i]) == 'n')
            {
                i++;
            }
            if (i < text.Length && char.ToLowerInvariant(text[i]) == 'q')
            {
                i++;
            }
            return At(text, i, '\'') ? i : -1;
        }

        // '...' where '' stands for one quote
        private static int ScanQuotedString(string text, int quote)
        {
            for (int i = quote + 1; i < text.Length; i++)
            {
                if (text[i] == '\'')
                {
                    // A doubled quote is part of the text, so 'it''s' is one token. An unclosed
                    // literal runs to the end of the text.
                    if (!At(text, i + 1, '\''))
                    {
                        return i + 1;
                    }
                    i++;
                }
            }
            return text.Length;
        }

        // q'<d>...<d>' where the closing delimiter of [ { < ( is ] } > ) and of any other character the character itself
        private static int ScanAlternativeQuote(string text, int quote)
        {
            // q' at the very end of the text has no delimiter and takes the rest.
            if (quote + 1 >= text.Length)
            {
                return text.Length;
            }
            char open = text[quote + 1];
            int kindOfBracket = "[{<(".IndexOf(open);
            char close = kindOfBracket < 0 ? open : "]}>)"[kindOfBracket];
            // The literal ends at the first closing delimiter followed by a quote, so q'{it's}' is
            // one token.
            for (int i = quote + 2; i + 1 < text.Length; i++)
            {
                if (text[i] == close && text[i + 1] == '\'')
                {
                    return i + 2;
                }
            }
            return text.Length;
        }

        // 123, 1.5, .5, 1e10, 2.5E-3; a dot followed by another dot is the range operator (1..10)
        private static int ScanNumber(string text, int pos)
        {
            while (pos < text.Length && char.IsDigit(text[pos]))
            {
                pos++;
            }
            // "1..10" gives DIGITS "1", OPERATION "..", DIGITS "10". "1." is one DIGITS token.
            if (At(text, pos, '.') && !At(text, pos + 1, '.'))
            {
                pos++;
                while (pos < text.Length && char.IsDigit(text[pos]))
                {
                    pos++;
                }
            }
            if (pos < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
            {
                // The exponent is consumed only when a digit follows. "1e" gives DIGITS "1" and
                // then IDENTIFIER "e".
                int exponent = (At(text, pos + 1, '+') || At(text, pos + 1, '-')) ? pos + 2 : pos + 1;
                if (exponent < text.Length && char.IsDigit(text[exponent]))
                {
                    pos = exponent;
                    while (pos < text.Length && char.IsDigit(text[pos]))
                    {
                        pos++;
                    }
                }
            }
            return pos;
        }
    }
}
