/*
 * Works out which schema, object and sub-object name is being typed to the left of an editor
 * cursor in a PL/SQL script, for completion and for parameter signature help. GetTokens takes the
 * trailing dotted name from GetPreviousWordFromLineText. For signature help, that method first
 * calls GetTokenTillOpenParenthesisAndCommaCount, which walks back through earlier lines to the
 * unmatched open parenthesis and counts the top-level commas before the cursor. ParseIdentifier
 * then splits the name into up to three parts and upper-cases the unquoted ones. The instance part
 * only keeps a cursor position, the text of the cursor's line and an optional metadata cache.
 */
using Oracle.Tools.Shared.Stackparser;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.Workspace.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalraNia.Services.LanguageService
{
    internal class DocumentLangServiceInfo
    {
        public string DocumentContent { get; private set; }
        public int StartingLine { get; private set; }
        public int StartCharacter { get; private set; }
        public int ParserLine { get; private set; }
        public int EndCharacter { get; private set; }
        public int ParserColumn { get; private set; }
        public string CurrentLine { get; private set; }

        public ScriptMetadataCache MetaDataCacheInfo { get; private set; }

        /// <summary>
        /// Sets only CurrentLine; line must be a valid index into FileLines.
        /// </summary>
        public DocumentLangServiceInfo(PLSQLScriptFile documentInEditor, int line)
        {
            CurrentLine = documentInEditor.FileLines[line];
        }
        /// <summary>
        /// The position's line is used directly as an index into FileLines, so it must be in range;
        /// the cache may be null.
        /// </summary>
        public DocumentLangServiceInfo(TextDocumentPositionParams textPosition, PLSQLScriptFile documentInEditor, ScriptMetadataCache metaDataCacheInof)
        {
            MetaDataCacheInfo = metaDataCacheInof;
            ParserLine = textPosition.Position.Line;
            ParserColumn = textPosition.Position.Character;
            CurrentLine = documentInEditor.FileLines[ParserLine];
        }

        /// <summary>
        /// Scans backwards from the cursor, token by token and line by line, for the open
        /// parenthesis that is not yet closed. It returns the tokens before that parenthesis on its
        /// own line, joined without separators, and the number of commas at depth zero met on the
        /// way. For "select f(a, g(b, c), d" with the cursor at the end, the commas inside g are
        /// skipped, k is 2, and "select f" comes back.
        /// </summary>
        private static (string tokenTillParenthesis,int commaCount) GetTokenTillOpenParenthesisAndCommaCount(PLSQLScriptFile document, TokenRequestParameter tokenRequest)
        {
            IList<LexerToken> tokenParsed = null;
            // i caps the search at the cursor line plus 50 earlier lines, j is the nesting depth
            // (a ")" raises it, a "(" lowers it) and k is the comma count.
            int i = 50;
            int j = 0;
            int k = 0;
            int lineNumber = 0;
            string lineText = string.Empty;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            lineNumber = tokenRequest.Line;
            for (; lineNumber >= 0 && i >= 0; lineNumber--, i--)
            {
                if (lineNumber == tokenRequest.Line)
                {
                    lineText = document.FileLines?[lineNumber];
                    if (!string.IsNullOrEmpty(lineText))
                    {
                        // On the cursor line only text before the column is scanned; a column past
                        // the line's end makes Substring throw.
                        lineText = lineText.Substring(0, tokenRequest.Column);
                    }
                }
                else
                {
                    lineText = document.FileLines[lineNumber];
                }

                tokenParsed = LexerToken.tokenize(lineText, true);

                for (int itr = tokenParsed.Count - 1; itr >= 0; itr--)
                {
                    LexerToken token = tokenParsed[itr];
                    if (token != null)
                    {
                        if (token.type == Token.OPERATION && token.content.Equals("("))
                        {
                            j--;
                            // Depth below zero means this "(" encloses the cursor, so the tokens
                            // to its left on this line are the call being made.
                            if (j < 0)
                            {
                                for (int itr1 = 0; itr1 < itr; itr1++)
                                {
                                    builder.Append(tokenParsed[itr1].content);
                                }
                                return (builder.ToString(), k);
                            }
                        }
                        else if (token.type == Token.OPERATION && token.content.Equals(")"))
                        {
                            j++;
                        }
                        else if (token.type == Token.OPERATION && token.content.Equals(",") && j == 0)
                        {
                            // Commas are counted only at depth zero, so arguments of nested calls
                            // do not shift the argument index.
                            k++;
                        }
                    }
                }
            }
            // No enclosing parenthesis was found within the line limit, so an empty name and a
            // zero count are returned.
            return (builder.ToString(),0);
        }

        /// <summary>
        /// Returns the dotted name just before the cursor and, for signature help, the comma count
        /// that marks the current argument. AutoComplete looks only at the cursor line.
        /// MethodParameter works on the text before the enclosing parenthesis instead.
        /// </summary>
        private static (string tokenTillParenthesis, int commaCount) GetPreviousWordFromLineText(PLSQLScriptFile document, TokenRequestParameter tokenRequest)
        {
            string lineText = document.FileLines[tokenRequest.Line];
            // Trimming drops trailing spaces, so a cursor placed after "emp " still yields the
            // name that ends in "emp".
            lineText = lineText.Substring(0, tokenRequest.Column).Trim();
            TokenSource tokenSource = tokenRequest.Source;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            IList<LexerToken> tokenParsed = null; int k = 0;
            switch (tokenSource)
            {
                case TokenSource.AutoComplete:
                    {
                        if (!string.IsNullOrEmpty(lineText))
                        {
                            tokenParsed = LexerToken.tokenize(lineText, true);
                            if (tokenParsed != null && tokenParsed.Count > 0)
                            {
                                // j marks the last token of the trailing run of name tokens, and i
                                // moves back to its first token.
                                int i = tokenParsed.Count - 1; int j = -1;
                                for (int itr = i; itr >= 0; itr--)
                                {
                                    LexerToken lttoken = tokenParsed[itr];
                                    // Only identifiers, double-quoted names and dots can form part
                                    // of a name; any other token ends the run.
                                    if (lttoken.type == Token.IDENTIFIER || lttoken.type == Token.IDENTIFIER ||
                                        lttoken.type == Token.DQUOTED_STRING || (lttoken.type == Token.OPERATION &&
                                        lttoken.content.Equals(".")))
                                    {
                                        if (j == -1)
                                            j = itr;
                                        i = itr;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // The last token is not part of a name (for example a comma), so
                                // the result is empty.
                                if (j == -1)
                                    return (builder.ToString(), k);
                                for (int itr = i; itr <= j; itr++)
                                {
                                    builder.Append(tokenParsed[itr].content);
                                }
                            }
                        }
                        return (builder.ToString(), k);
                    }
                case TokenSource.MethodParameter:
                    {
                        var (tokenTillParenthesis, commaCountInParameter) = GetTokenTillOpenParenthesisAndCommaCount(document, tokenRequest);
                        lineText = tokenTillParenthesis;
                        k = commaCountInParameter;

                        tokenParsed = LexerToken.tokenize(lineText, true);
                        if (tokenParsed != null && tokenParsed.Count > 0)
                        {
                            // The last token, the called name, is always kept. Name tokens before
                            // it extend the result, so a dotted call such as a package member
                            // comes back whole.
                            int i = tokenParsed.Count - 1;
                            for (int itr = i - 1; itr >= 0; itr--)
                            {
                                LexerToken lttoken = tokenParsed[itr];
                                if (lttoken.type == Token.IDENTIFIER || lttoken.type == Token.IDENTIFIER ||
                                    lttoken.type == Token.DQUOTED_STRING || (lttoken.type == Token.OPERATION &&
                                    lttoken.content.Equals(".")))
                                {
                                    i = itr;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            for (int itr = i; itr < tokenParsed.Count; itr++)
                            {
                                builder.Append(tokenParsed[itr].content);
                            }
                        }
                        return (builder.ToString(), k);
                    }
            }
            return (builder.ToString(), k);
        }

        public static DocumentLangServiceInfo CreateDefaultDocumentInfo(TextDocumentPositionParams textDocumentPosition,
            PLSQLScriptFile documentInEditor)
        {
            // Builds an instance with no metadata cache.
            return new DocumentLangServiceInfo(textDocumentPosition, documentInEditor, null);
        }

        /// <summary>
        /// Classifies the text before the cursor into name parts and a terminator, and passes on
        /// the comma count. Any identifier error is logged with the line and column, then rethrown
        /// to the caller.
        /// </summary>
        public static (string schema, string obj, string subObject, TokenTerminator terminator, int commaCountInParameter) GetTokens(PLSQLScriptFile documentInEditor, TokenRequestParameter tokenRequest)
        {
            string schema = null;
            string obj = null;
            string subObject = null;
            TokenTerminator tokenTerminator = TokenTerminator.None;
            string lineText = documentInEditor.FileLines[tokenRequest.Line];
            var (tokenTillCursor,commaCountInParameter) = GetPreviousWordFromLineText(documentInEditor, tokenRequest);
            // Signature help with no name before the parenthesis is marked
            // EndForSignatureProvider, and no parsing is done.
            if (tokenRequest.Source == TokenSource.MethodParameter && string.IsNullOrEmpty(tokenTillCursor))
            {
                tokenTerminator = TokenTerminator.EndForSignatureProvider;
            }
            try
            {
               
                if (!string.IsNullOrEmpty(tokenTillCursor) && tokenTerminator == TokenTerminator.None)
                {
                    // A trailing dot means members are being requested. "hr.emp." becomes "hr.emp"
                    // with EndWithDOT, which gives schema HR and object EMP.
                    if (tokenTillCursor.EndsWith("."))
                    {
                        tokenTillCursor = tokenTillCursor.Substring(0, tokenTillCursor.Length - 1);
                        tokenTerminator = TokenTerminator.EndWithDOT;
                    }
                    string dblink;
                    // The database link name is parsed but discarded.
                    ParseIdentifier(tokenTillCursor, out schema, out obj, out subObject, out dblink);
                }
            }
            catch (System.Exception)
            {
                Logger.Log($"Processing text: {lineText} at position: {tokenRequest.Column}");
                throw;
            }

            return (schema, obj, subObject, tokenTerminator, commaCountInParameter);
        }


        /// <summary>
        /// Splits an identifier into at most three parts separated by '.', with an optional '@'
        /// link name that ends parsing. Unquoted parts must start with a letter, may also contain
        /// digits, '_', '$' and '#', and are upper-cased. Quoted parts keep their case and lose
        /// their quotes. Malformed input throws.
        /// </summary>
        private static void ParseIdentifier(string s, out string schema, out string obj,
            out string subObject, out string dbLink)
        {
            schema = null;
            obj = null;
            subObject = null;
            dbLink = null;

            if (s is null)
                return;
            // The appended space ends an unquoted last part, so it is processed inside the loop.
            s = s.Trim() + " ";

            var tokens = new string[3];

            int tokenNum = 0;
            var input = s.ToCharArray();
            bool atDelimiter = true;
            bool inToken = false;
            bool inQuotedToken = false;
            bool isDbLink = false;
            int tokenStart = -1;

            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];
                if (inToken)
                {
                    if (inQuotedToken)
                    {
                        if (c != '"')
                            continue;
                        // Else, fall out of loop and process the token
                    }
                    else
                    {
                        if (!(char.IsWhiteSpace(c) || c == '.' || c == '@'))
                        {
                            // The start character is read a second time here (see the step back
                            // when a token opens), so a leading digit, as in "1abc", is rejected.
                            if (tokenStart == i && (!char.IsLetter(c)))
                                throw new Exception(LocalizedResources.MsgIdentifierUnquotedMustBeginWithLetter);
                            if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#')
                                continue;
                            throw new Exception(LocalizedResources.MsgIdentifierUnquotedCanOnlyContainAlphaNum);
                        }
                        // Else, fall out of loop and process the token
                    }

                    // Process the token
                    int tokenLength = i - tokenStart;
                    // Only an empty quoted part, such as "", can reach zero length.
                    if (tokenLength == 0)
                        throw new Exception();
                    var token = s.Substring(tokenStart, tokenLength);
                    if (!inQuotedToken)
                        token = token.ToUpper();

                    if (isDbLink)
                        dbLink = token;
                    else
                    {
                        // A fourth part, as in "a.b.c.d", is rejected.
                        if (tokenNum == (tokens.Length))
                            throw new Exception(LocalizedResources.MsgIdentifierTooManyTokens);
                        tokens[tokenNum] = token;
                        ++tokenNum;
                    }

                    // Back up current input pointer and reset state.
                    if (!inQuotedToken)
                        --i;
                    inToken = false;
                    inQuotedToken = false;

                    // If the link name was the last part of the identifier,
                    // we're all done here.
                    if (isDbLink)
                        break;
                }
                else
                {
                    if (char.IsWhiteSpace(c))
                        continue;
                    if (c == '.' || c == '@')
                    {
                        if (atDelimiter)
                            throw new Exception(string.Format(LocalizedResources.MsgIdentifierDelimiterNoToken, c));
                        atDelimiter = true;
                        // A part after '@' is stored as the link name rather than as a name part.
                        isDbLink = c == '@';
                    }
                    else
                    {
                        if (!atDelimiter)
                            throw new Exception(string.Format(LocalizedResources.MsgIdentifierNoDelimiter, c));
                        atDelimiter = false;
                        inToken = true;
                        // For a quoted part the start is after the quote, and the closing quote is
                        // skipped by the next iteration. An unquoted part steps back so that its
                        // first character is checked against the letter rule.
                        inQuotedToken = c == '"';
                        if (inQuotedToken)
                            tokenStart = (i + 1);
                        else
                        {
                            tokenStart = i;
                            --i;
                        }
                    }
                }
            }
            // A quote that was opened and never closed is an error.
            if (inQuotedToken)
                throw new Exception();
            // A trailing delimiter with nothing after it, such as "hr..", is an error.
            if (tokenNum > 0 & atDelimiter)
                throw new Exception();

            // With one part it is the object, with two it is schema and object, and with three the
            // last is the sub-object.
            switch (tokenNum)
            {
                case 0:
                    throw new Exception(LocalizedResources.MsgIdentifierEmpty);
                case 1: // obj
                    schema = null;
                    obj = tokens[0];
                    subObject = null;
                    break;
                case 2: // schema.obj
                    schema = tokens[0];
                    obj = tokens[1];
                    subObject = null;
                    break;
                case 3: // schema.obj.subobject
                    schema = tokens[0];
                    obj = tokens[1];
                    subObject = tokens[2];
                    break;
            }
            return;
        }
    }
}
