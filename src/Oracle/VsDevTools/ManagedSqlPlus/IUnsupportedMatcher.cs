/*
 * Matcher with a settable pattern; Unsupported checks tokens against a syntax and returns a
 * matched flag and a count.
 */
using Oracle.Tools.Shared.Stackparser;
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal interface IUnsupportedMatcher
    {
        (bool matched, int count) Unsupported(List<LexerToken> tokens, string syntax);
        string Pattern { get; set; }
        bool supported { get; }
    }
}
