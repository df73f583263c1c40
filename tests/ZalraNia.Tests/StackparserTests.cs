/*
 * Tests the SQL lexer and the block check built on it. LexerToken.parse runs in several modes:
 * keeping whitespace and comments, dropping them, keeping spaces but no comments, and SQL*Plus
 * mode. The test checks the text, kind, offsets and line positions of the tokens.
 * StackParser.IsBlockStatement is then tried on token lists from the full-fidelity mode, to tell
 * PL/SQL blocks from other statements.
 */
using System.Collections.Generic;
using System.Linq;
using Oracle.Tools.Shared.Stackparser;
using Xunit;

namespace ZalraNia.Tests
{
    public class StackparserTests
    {
        [Fact]
        public void LexerSplitsSqlIntoTokensWithTheirKindsAndPlaces()
        {
            // The input mixes quoted identifiers, doubled quotes, a q-quote and a national string,
            // both comment styles, CRLF and LF, a bind, ':=', exponent and leading-dot numbers, a
            // '..' range, named notation and a substitution variable.
            string sql = "select e.\"My Col\", 'it''s', q'[a']b]', N'x' -- note\r\n" +
                         "  from emp e /* c\nd */ where :b := 1.5e3 || .5 and i in 1..10 and f(a => &x);";

            // With true, whitespace and comments stay as tokens, so joining them rebuilds the
            // input exactly and each begin/end pair is an offset into it.
            List<LexerToken> all = LexerToken.parse(sql, true);
            Assert.Equal(sql, string.Concat(all.Select(t => t.content)));
            Assert.All(all, t => Assert.Equal(sql.Substring(t.begin, t.end - t.begin), t.content));

            // The default mode drops whitespace and comments, so "-- note" does not appear between
            // N'x' and "from".
            List<LexerToken> words = LexerToken.parse(sql);
            Assert.Equal(new[] { "select", "e", ".", "\"My Col\"", ",", "'it''s'", ",", "q'[a']b]'", ",", "N'x'", "from" },
                words.Take(11).Select(t => t.content));
            // ".5" stays one token, but "1..10" splits into 1, "..", 10.
            Assert.Equal(new[] { "where", ":", "b", ":=", "1.5e3", "||", ".5", "and", "i", "in", "1", "..", "10" },
                words.SkipWhile(t => t.content != "where").Take(13).Select(t => t.content));
            Assert.Equal(new[] { "f", "(", "a", "=>", "&", "x", ")", ";" }, words.TakeLast(8).Select(t => t.content));
            Assert.Equal(new[] { Token.IDENTIFIER, Token.OPERATION, Token.DQUOTED_STRING, Token.QUOTED_STRING, Token.DIGITS },
                new[] { "select", ".", "\"My Col\"", "'it''s'", "1.5e3" }.Select(c => words.First(t => t.content == c).type));

            // Lines and positions are zero-based. "from" follows two spaces on the second line,
            // giving (1, 2).
            LexerToken from = words.Single(t => t.content == "from");
            Assert.Equal((1, 2), (from.line, from.linePos));
            LexerToken where = words.Single(t => t.content == "where");
            Assert.Equal((2, 5), (where.line, where.linePos));
            Assert.Equal("-- note", all.Single(t => t.type == Token.LINE_COMMENT).content);
            Assert.Equal("/* c\nd */", all.Single(t => t.type == Token.COMMENT).content);
            // A whitespace token may end with line breaks, but once those are trimmed it holds no
            // other CR or LF.
            Assert.DoesNotContain(all, t => t.type == Token.WS && t.content.TrimEnd('\r', '\n').IndexOfAny(new[] { '\r', '\n' }) >= 0);

            List<LexerToken> spaced = LexerToken.ParseWithSpacesWithoutComments(sql);
            Assert.Contains(spaced, t => t.type == Token.WS);
            Assert.DoesNotContain(spaced, t => t.type == Token.COMMENT || t.type == Token.LINE_COMMENT);

            // The third argument turns on SQL*Plus mode, where ":b1", "&&v" and "&1" each stay a
            // single token while ":=" is still split from x.
            List<LexerToken> sqlPlus = LexerToken.parse("print :b1 &&v &1 x:=1", false, true);
            Assert.Equal(new[] { "print", ":b1", "&&v", "&1", "x", ":=", "1" }, sqlPlus.Select(t => t.content));

            // An unclosed quote runs to the end of the input as one QUOTED_STRING that begins at
            // offset 2.
            LexerToken open = LexerToken.parse("x 'no end\nhere").Last();
            Assert.Equal((Token.QUOTED_STRING, 2), (open.type, open.begin));
        }

        [Fact]
        public void StackParserTellsBlocksFromOtherStatements()
        {
            // Parses with whitespace and comments kept and passes the whole range, first to last
            // token index.
            bool IsBlock(string sql)
            {
                List<LexerToken> tokens = LexerToken.parse(sql, true);
                return StackParser.IsBlockStatement(0, tokens.Count - 1, tokens);
            }

            Assert.True(IsBlock("begin\n  null;\nend;"));
            // Leading and trailing comments do not prevent a block from being recognized.
            Assert.True(IsBlock("-- first\n/* then */ declare x number; begin x := 1; end; -- done"));
            Assert.True(IsBlock("create or replace procedure p as begin null; end p;"));
            Assert.False(IsBlock("select * from dual"));
            Assert.False(IsBlock("create table t (x number, y varchar2(10))"));
            // A block followed by another statement is not treated as a single block.
            Assert.False(IsBlock("begin null; end; select 1 from dual"));
        }
    }
}
