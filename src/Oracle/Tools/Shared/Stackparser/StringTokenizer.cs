/*
 * Splits a string on any character from a delimiter set, optionally keeping each delimiter as its
 * own one-character token, then hands the tokens out one at a time through a cursor.
 */
using System;
using System.Collections;

namespace Oracle.Tools.Shared.Stackparser
{
    public class StringTokenizer
    {
        #region private data members
        private ArrayList m_tokens = null;
        private int m_curIdx = -1;
        #endregion private data members
        /// <summary>
        /// src and ptrn must be non-empty; the whole string is split here, and the cursor starts at
        /// -1 when no token was produced, so hasMoreTokens is false at once.
        /// </summary>
        public StringTokenizer(String src, string ptrn, Boolean includeDelims)
        {
            if (src == String.Empty || ptrn == String.Empty)
            {
                throw new InvalidOperationException("src or pattern cannot be null");
            }
            this.m_tokens = tokenize(src, ptrn, includeDelims);
            this.m_curIdx = (m_tokens.Count > 0) ? 0 : -1;
        }

        /// <summary>
        /// Runs of delimiters never yield empty tokens: "a,,b" split on "," gives a and b, or a,
        /// ",", "," and b when includeDelims is true.
        /// </summary>
        private ArrayList tokenize(String src, string ptrn, Boolean includeDelims)
        {
            int start = 0; // Starting position of current token.
            int end = 0;   // Ending position of current token.


            ArrayList tokens = new ArrayList();
            while (start < src.Length)
            {
                if (end == src.Length || ptrn.IndexOf(src[end]) >= 0)
                {
                    if (start != end)
                    {
                        tokens.Add(src.Substring(start, end - start));
                    }
                    if (includeDelims && end < src.Length)
                    {
                        tokens.Add(src.Substring(end, 1));
                    }
                    start = end = end + 1;
                }
                else
                {
                    end++;
                }
            }
            return tokens;
        }

        public Boolean hasMoreTokens()
        {
            return (m_curIdx >= 0 && m_curIdx < m_tokens.Count);
        }

        /// <summary>
        /// Does no bounds check; call hasMoreTokens first, since reading past the end makes the
        /// ArrayList indexer throw.
        /// </summary>
        public String nextToken()
        {
            return (string)m_tokens[m_curIdx++];
        }
    }
}
