/*
 * Decides whether a token range holds a PL/SQL block, such as an anonymous block or a stored unit
 * created with CREATE, by looking at a few significant tokens at its start and its end. Whitespace
 * and both comment token kinds are skipped throughout. The keyword strings are static fields
 * compared against lower-cased token text.
 */
using System;
using System.Collections.Generic;

namespace Oracle.Tools.Shared.Stackparser
{
    public class StackParser
    {

        #region private data members
        internal static String m_strPseudoRoot = "pseudo root";
        internal static String m_strMember = "member";
        internal static String m_strType = "type";
        internal static String m_strStatic = "static";
        public static String m_strOpenBrace = "(";
        internal static String m_strWith = "with";
        internal static String m_strTime = "time";
        internal static String m_strFor = "for";
        internal static String m_strUpdate = "update";
        internal static String m_strDeclare = "declare";
        internal static String m_strBegin = "begin";
        internal static String m_strIf = "if";
        internal static String m_strCase = "case";
        internal static String m_strLoop = "loop";
        internal static String m_strWhile = "while";
        internal static String m_strOpen = "open";
        internal static String m_strError = "error";
        internal static String m_strEnd = "end";
        internal static String m_strLanguage = "language";
        internal static String m_strJava = "java";
        internal static String m_strSemiColon = ";";
        internal static String m_strPivot = "pivote";
        internal static String m_strCreate = "create";
        internal static String m_strDot = ".";
        internal static String m_strTimeStamp = "timestamp";
        internal static String m_strCloseBrace = ")";
        internal static String m_strSlash = "/";
        internal static String m_strAs = "as";
        internal static String m_strComma = ",";
        internal static String m_strPackage = "package";
        internal static String m_strTrigger = "trigger";
        internal static String m_strFunction = "function";
        internal static String m_strProcedure = "procedure";
        internal static String m_strDrop = "drop";
        internal static String m_strLeftBrace = "{";
        internal static String m_strRightBrace = "}";
        internal static String m_strCall = "call";
        internal static String m_strCompound = "compound";
        internal static String m_strBefore = "before";
        internal static String m_strAfter = "after";

        private static List<QueryInfo> m_lastParsedQueryArrayList = null;
        private static string m_strLastParsedQuery = string.Empty;

        #endregion private data members

        /// <summary>
        /// Works in three passes over tokens[indexStart..indexEnd], both ends inclusive and valid
        /// indexes: the first significant token must be create, begin or declare, otherwise the
        /// result is false at once; after create, one of package, trigger, function, procedure or
        /// type must appear among the next four significant tokens; and end must be among the last
        /// three significant tokens. Example: "create or replace package p is ... end p;" passes,
        /// while "create table t (...)" fails the second pass.
        /// </summary>
        public static bool IsBlockStatement(int indexStart, int indexEnd, List<LexerToken> tokens)
        {
            bool m_bBlockStmnt = false;

            int i = 0;
            int count = 0;
            int index = indexStart;
            bool m_bBeginRead = false;
            for (i = index; i <= indexEnd; i++)
            {
                if (tokens[i].type != LexerToken.Token.WS && tokens[i].type != LexerToken.Token.COMMENT && (tokens[i].type != LexerToken.Token.LINE_COMMENT))
                {
                    string s = tokens[i].content.ToLower();
                    if (s.Equals(m_strCreate))
                    {
                        // index now points past create, so the keyword search below starts after
                        // it.
                        index = i + 1;
                        break;
                    }
                    else if (s.Equals(m_strBegin) || s.Equals(m_strDeclare))
                    {
                        index = i + 1;
                        // begin or declare is accepted without the keyword search; only the end
                        // check still applies.
                        m_bBlockStmnt = true;
                        m_bBeginRead = true;
                        break;
                    }
                    else
                        return false;
                }
            }

            // Also reached when the range holds only whitespace and comments; the keyword search
            // then finds nothing and the result is false.
            if (!m_bBeginRead)
            {
                for (i = index; i <= indexEnd; i++)
                {
                    if (tokens[i].type != LexerToken.Token.WS && tokens[i].type != LexerToken.Token.COMMENT && (tokens[i].type != LexerToken.Token.LINE_COMMENT))
                    {
                        string s = tokens[i].content.ToLower();

                        if (s.Equals(m_strPackage) || s.Equals(m_strTrigger) || s.Equals(m_strFunction) || s.Equals(m_strProcedure) || s.Equals(m_strType))
                        {
                            m_bBlockStmnt = true;
                            break;
                        }
                        else
                        {
                            count = count + 1;
                            // Three non-matching tokens are allowed before the keyword, as in
                            // "create or replace editionable package"; a fourth ends the search
                            // with the flag still false.
                            if (count >= 4)
                                break;
                        }
                    }
                }
            }
            count = 0;
            if (m_bBlockStmnt)
            {
                // Walks backward toward the first token after the opening keyword; the count test
                // runs before each token is examined, so end must be the first, second or third
                // significant token from the end.
                for (i = indexEnd; i >= index; i--)
                {
                    if (count > 2)
                    {
                        m_bBlockStmnt = false;
                        break;
                    }
                    if (tokens[i].type != LexerToken.Token.WS && tokens[i].type != LexerToken.Token.COMMENT && (tokens[i].type != LexerToken.Token.LINE_COMMENT))
                    {
                        count++;
                        if (tokens[i].content.ToLower().Equals(m_strEnd))
                            break;
                    }
                }
            }
            // When fewer than three significant tokens follow the opening keyword and none is end,
            // the backward loop ends without clearing the flag, so a range of just "declare x"
            // returns true.
            return m_bBlockStmnt;
        }




    }
}
