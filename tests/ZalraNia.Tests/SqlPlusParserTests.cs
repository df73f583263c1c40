/*
 * Checks how a SQL*Plus session splits a script into commands. An integrator is built from a
 * request, and its session is initialized with a temporary folder and the script URI. The session
 * then parses a script that covers each way SQL*Plus ends a statement. The test compares each
 * command's kind, start line, end line and runnable flag, then its cleaned text, binds and
 * subtype.
 */
using System.IO;
using System.Linq;
using Oracle.Tools.Shared.ManagedSqlPlus;
using Xunit;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace ZalraNia.Tests
{
    public class SqlPlusParserTests
    {
        [Fact]
        public void ScriptIsSplitIntoCommandsByTheTerminatorsOfSqlPlus()
        {
            var request = new ScriptExecutionRequestParams { OwnerUri = "file:///tmp/p.sql", ExecutionId = "1" };
            var integrator = new OracleSQLPlusIntegrator(null, request);
            // The session is initialized here, before the GetCommands call below reads
            // integrator.session.
            integrator.InitializeSQLPlusSession(null, null, null, null, new Queries(), Path.GetTempPath(), request.OwnerUri, false, null);
            string script =
                "select 1\n" +                          // 0: a statement over two lines, ended by ';'
                "from dual;\n" +
                "\n" +
                "-- a comment\n" +                      // 3
                "begin\n" +                             // 4: a blank line and ';' do not end a block; '/' does
                "  null;\n" +
                "\n" +
                "end;\n" +
                "/\n" +
                "update t set a = :x where b = ':y'\n" + // 9: ended by '/' on its own line
                "/\n" +
                "select 'a;b' from dual;\n" +          // 11: ';' inside a string is text
                "insert into t\n" +                     // 12: a blank line ends a statement without running it
                "values (1)\n" +
                "\n" +
                "  /* block\n" +                        // 15
                "     comment */\n" +
                "select 2 from dual\n" +                // 17: '.' ends a statement without running it
                ".\n" +
                "prompt a -\n" +                        // 19: '-' continues a SQL*Plus command
                "b\n";

            var commands = integrator.session.GetCommands(script);

            Assert.Equal(new[]
                {
                    (OracleSQLPlusStmtType.G_C_SQL, 0, 1, true), (OracleSQLPlusStmtType.G_C_COMMENT, 3, 3, true),
                    (OracleSQLPlusStmtType.G_C_PLSQL, 4, 8, true), (OracleSQLPlusStmtType.G_C_SQL, 9, 10, true),
                    (OracleSQLPlusStmtType.G_C_SQL, 11, 11, true), (OracleSQLPlusStmtType.G_C_SQL, 12, 13, false),
                    (OracleSQLPlusStmtType.G_C_MULTILINECOMMENT, 15, 16, true), (OracleSQLPlusStmtType.G_C_SQL, 17, 18, false),
                    (OracleSQLPlusStmtType.G_C_SQLPLUS, 19, 20, true),
                },
                commands.Select(c => (c.StmtType, c.StartLine, c.EndLine, c.Runnable)));
            // ModifiedSQL drops the terminating ';' and keeps the inner line break.
            Assert.Equal("select 1\nfrom dual", commands[0].ModifiedSQL);
            // The block keeps its inner ';' and blank line, but the '/' line is left out.
            Assert.Equal("begin\n  null;\n\nend;", commands[2].ModifiedSQL);
            // Only :x counts as a bind, because ':y' sits inside a string literal.
            Assert.Equal(new object[] { "x" }, commands[3].Binds);
            Assert.Equal("select 'a;b' from dual", commands[4].ModifiedSQL);
            Assert.Equal(OracleSQLPlusStmtSubType.G_S_PROMPT, commands[8].StmtSubType);
        }
    }
}
