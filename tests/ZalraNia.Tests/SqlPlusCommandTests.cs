/*
 * Runs SQL*Plus scripts through a server process and compares the text the editor would show with
 * exact SQL*Plus output. The areas covered are substitution and bind variables, report settings,
 * the command buffer, nested scripts and spooling, and session commands. They also include
 * describe and show errors, server output and plans, and unsupported commands. Run starts a fresh
 * server for each script, connects as HR, opens the script under a file URI in the fixture's
 * Folder, executes it in the background and answers each prompt in turn. It joins all messages and
 * data texts into one string with carriage returns removed and line ends trimmed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZalraNia.Tests
{
    /// <summary>
    /// Scripts of SQL*Plus commands run with script/execute through the server process, connected as HR to a
    /// stand-in service; each test reads the output as the editor shows it
    /// </summary>
    public class SqlPlusCommandTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase database;

        public SqlPlusCommandTests(StandInDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// Runs a script, which lies in the fixture's folder, answering the questions of the run in turn; returns the messages
        /// and the text of the data results, their lines trimmed at the end
        /// </summary>
        private string Run(string name, string script, params string[] answers)
        {
            // The script's URI lies in Folder, and the files that @@, save and spool use are later
            // read from that same folder.
            string uri = new Uri(Path.Combine(database.Folder, name + ".sql")).AbsoluteUri;
            using (LanguageServerProcess server = database.StartServer())
            {
                server.Listen("script/batchedMessage", "script/message", "script/userinputRequired");
                server.Request<bool>("connection/connect",
                    new { ownerUri = uri, connectionAttributes = StandInDatabase.Attributes("localhost/" + StandInDatabase.Service, "HR", "hr_pw") });
                server.Notify("textDocument/didOpen", new { textDocument = new { uri, languageId = "oraclesql", version = 1, text = script } });
                // script/execute does not return until the script ends, and prompts need answers
                // first, so it runs on a pool thread.
                Task<JToken> run = Task.Run(() => server.Request<JToken>("script/execute", new { ownerUri = uri, executionId = "run" }));
                // The predicate adds each matched prompt, and Add is false for one already
                // answered, so each answer goes to a new prompt. Reference equality keeps two
                // prompts with the same content apart.
                var asked = new HashSet<JToken>(ReferenceEqualityComparer.Instance);
                foreach (string answer in answers)
                {
                    JToken question = server.WaitForEvent("script/userinputRequired", e => asked.Add(e));
                    server.Request<JToken>("script/consumeUserInput", new
                    {
                        ownerUri = uri, executionId = "run", inputVariables = new[] { new { name = (string)question["inputVariables"][0]["name"], value = answer } },
                    });
                }

                // Fails the test if the run has not ended within the timeout after the last
                // answer.
                Assert.True(run.Wait(LanguageServerProcess.Timeout));
                IEnumerable<string> output = server.Events.Where(e => e.Method == "script/message" || e.Method == "script/batchedMessage")
                    .SelectMany(e => e.Method == "script/message" ? new[] { e.Params } : e.Params["messageList"].Children().ToArray())
                    .Select(m => (string)m["text"] ?? (string)m["message"] ?? string.Empty);
                // Entries carry their own newlines, so they are joined with nothing between them
                // before splitting into lines. "\r" is removed, and each line is trimmed at the
                // end and rejoined with "\n".
                return string.Join("\n", string.Concat(output).Replace("\r", string.Empty).Split('\n').Select(l => l.TrimEnd()));
            }
        }

        [Fact]
        public void SubstitutionVariablesAreDefinedAskedForAndUndefined()
        {
            // The three answers go, in order, to accept y, accept z and accept f, so y is Ada, z
            // is Zed and f is 1.5. After undefine x, "define x" reports it undefined, and with
            // define off "&x" is printed as written.
            string output = Run("substitution", "define x = 5\nselect &x as five from dual;\naccept y prompt 'Name: '\nprompt hello &y\n" +
                "set escape on\naccept z\naccept f binary_float\nprompt &z &f\n" +
                "undefine x\ndefine x\nset define off\nprompt &x stays\n", "Ada", "Zed", "1.5");

            // A substituted statement is echoed as old and new lines before its result.
            Assert.Contains("old   1: select &x as five from dual\nnew   1: select 5 as five from dual\n      FIVE\n----------\n         5", output);
            Assert.Contains("\nhello Ada\n", output);
            Assert.Contains("hello Ada\nold   1: prompt &z &f\nnew   1: prompt Zed 1.5\nZed 1.5\n", output);
            // SP2-0135 comes from "define x" after undefine, and the literal "&x stays" shows set
            // define off stopped substitution.
            Assert.Contains("SP2-0135: symbol X is UNDEFINED\n&x stays", output);
        }

        [Fact]
        public void BindVariablesAreSetPrintedAndAutoprinted()
        {
            string output = Run("binds", "create procedure pr(a number, b number) as\nbegin\n  dbms_output.put_line(a || ',' || b);\nend;\n/\n" +
                "set serveroutput on\nexec pr(-length('ab'), 5)\nvariable n number\nvariable rc refcursor\nexec :n := 42\nprint n\nset autoprint on\n" +
                "begin\n  open :rc for select 1 as x from dual union all select 2 from dual;\nend;\n/\n");

            // -length('ab') is -2, so the procedure prints "-2,5" before the completion message.
            Assert.Contains("-2,5\nPL/SQL procedure successfully completed.", output);
            Assert.Contains("PL/SQL procedure successfully completed.\nN\n---------------\n42", output);
            // With autoprint on, the refcursor opened in the block is printed after its completion
            // message, with rows 1 and 2.
            Assert.EndsWith("PL/SQL procedure successfully completed.\n         X\n----------\n         1\n         2\n", output);
        }

        [Fact]
        public void QueryResultsFollowTheReportSettings()
        {
            string output = Run("report", "create table staff (deptno number, ename varchar2(8), comm number, notes clob);\n" +
                "insert into staff values (10, 'KING', null, null);\ninsert into staff values (20, 'SMITH', 300, 'clob value that is long');\n" +
                "set colsep |\nset null (none)\nset feedback 1\nset long 4\nselect deptno, ename, comm from staff order by deptno;\n" +
                "set heading off\nselect ename from staff where deptno = 30;\nselect notes from staff where deptno = 20;\n" +
                "set loboffset 3\nselect notes from staff where deptno = 20;\n");

            // KING's null comm shows as "(none)", and colsep puts "|" between columns padded to
            // their widths. With heading off, the query for deptno 30 prints only "no rows
            // selected". With set long 4 the CLOB shows "clob". With loboffset 3 it starts at
            // character 3 of "clob value...", giving "ob v".
            Assert.Contains("    DEPTNO|ENAME   |      COMM\n----------|--------|----------\n        10|KING    |    (none)\n" +
                "        20|SMITH   |       300\n\n2 rows selected.\nno rows selected\nclob\n\n1 row selected.\nob v\n", output);
        }

        [Fact]
        public void TheBufferIsListedEditedRunAndSaved()
        {
            string output = Run("buffer", "select 1 as one\nfrom dual\n/\nlist\n1\nchange /one/uno/\n2 from dual where 1 = 1\nlist\n/\nsave buffer.sql\n");

            Assert.Contains("  1  select 1 as one\n  2* from dual\n  1* select 1 as one\n  1* select 1 as uno\n  1  select 1 as uno\n" +
                "  2* from dual where 1 = 1\n       UNO\n----------\n         1\nCreated file buffer.sql", output);
            // The saved file holds the buffer's two lines followed by a closing slash.
            Assert.Equal("select 1 as uno\nfrom dual where 1 = 1\n/\n", File.ReadAllText(Path.Combine(database.Folder, "buffer.sql")).Replace("\r", string.Empty));
        }

        [Fact]
        public void ScriptsRunWithTheirArgumentsAndOutputIsSpooled()
        {
            File.WriteAllText(Path.Combine(database.Folder, "child.sql"), "set verify off\nprompt child says &1\n");
            string output = Run("scripts", "@@child.sql Ada\nspool spooled.txt\nprompt into the file\nspool off\nprompt after\n");

            // The whole output is compared, so @@, spool and spool off print nothing. Set verify
            // off in child.sql hides old and new lines, and &1 takes the argument Ada.
            Assert.Equal("child says Ada\ninto the file\nafter\n", output);
            // Only the prompt between spool and spool off reaches the file.
            Assert.Equal("into the file\n", File.ReadAllText(Path.Combine(database.Folder, "spooled.txt")).Replace("\r", string.Empty));
        }

        [Fact]
        public void SessionCommitsConnectsAndStopsOnAnError()
        {
            string output = Run("session", "create table t (a number);\nset autocommit on\ninsert into t values (1);\nset autocommit off\n" +
                "connect scott/tiger@localhost/" + StandInDatabase.Service + "\nshow user\nselect count(*) as n from hr.t;\n" +
                "whenever sqlerror exit rollback\nselect * from nosuch;\nprompt not reached\n");

            // Autocommit commits right after the insert, so SCOTT, connected in the same run,
            // counts 1 row in hr.t.
            Assert.Contains("1 row inserted.\nCommit complete.\nConnected.\nUSER is \"SCOTT\"\n         N\n----------\n         1\n", output);
            Assert.Contains("ORA-00942: table or view does not exist", output);
            // whenever sqlerror exit stops the script at the failing select.
            Assert.DoesNotContain("not reached", output);

            Assert.Contains("Rollback complete.", Run("exit", "insert into t values (2);\nexit rollback\n"));
            output = Run("connect-prompt", "connect\nshow user\nselect count(*) as n from hr.t;\n", "scott/tiger@localhost/" + StandInDatabase.Service);
            // The bare connect asks for credentials, answered with the single answer. The count is
            // still 1 because the row the "exit" run inserted was rolled back.
            Assert.Contains("Connected.\nUSER is \"SCOTT\"\n         N\n----------\n         1\n", output);
        }

        [Fact]
        public void ObjectsAreDescribedAndCompileErrorsShown()
        {
            string output = Run("describe", "create table emp (empno number(4) not null, ename varchar2(10));\ndescribe emp\n" +
                "create procedure good(p_id in number, p_name out varchar2) as\nbegin\n  null;\nend;\n/\ndesc good\n" +
                "create procedure bad as\nbegin\n  x := ;\nend;\n/\nshow errors\ncreate procedure /* c1 */ bad2 as\nbegin\n  x := ; /* c2 */\nend;\n/\nshow errors\nset describe linenum on\ndesc emp\n");

            // Column widths follow the longest entry in each column, and VARCHAR2 lengths are
            // shown with BYTE.
            Assert.Contains("Name  Null?    Type\n----- -------- -----------------\nEMPNO NOT NULL NUMBER(4)\nENAME          VARCHAR2(10 BYTE)\n", output);
            Assert.Contains("PROCEDURE good\n Argument Name Type     In/Out Default?\n ------------- -------- ------ --------\n" +
                " P_ID          NUMBER   IN\n P_NAME        VARCHAR2 OUT\n", output);
            Assert.Contains("Warning: Procedure created with compilation errors.\nErrors for PROCEDURE BAD:\n", output);
            // The comments around the name and in the body still give the error heading for BAD2.
            Assert.Contains("Errors for PROCEDURE BAD2:\n", output);
            // With describe linenum on, each column gets a line number.
            Assert.Contains("   1     EMPNO NOT NULL NUMBER(4)\n   2     ENAME          VARCHAR2(10 BYTE)\n", output);
        }

        [Fact]
        public void ServerOutputAndTheExecutionPlanFollowTheirStatement()
        {
            string output = Run("serveroutput", "set serveroutput on\nbegin\n  dbms_output.put_line('first');\n  dbms_output.put_line('second');\nend;\n/\n" +
                "set autotrace on explain\nselect * from dual;\nset autotrace off\nxquery for $i in (1, 2) return $i\n/\n");

            // DBMS_OUTPUT lines come before the block's completion message, and with autotrace on
            // explain the plan follows the query's rows.
            Assert.Contains("first\nsecond\nPL/SQL procedure successfully completed.\nDUMMY\n------\nX\n\n Plan hash value:", output);
            Assert.Contains(" |   0 | SELECT STATEMENT    |", output);
            // The xquery command ends the output with ORA-03001.
            Assert.EndsWith("ORA-03001: unimplemented feature\n", output);

            output = Run("errorlogging", "set errorlogging on truncate\nselect * from nosuch1;\nselect * from nosuch2;\nset errorlogging off\n" +
                "select count(*) as n from sperrorlog;\nset linesize 10\nset serveroutput on\nexec dbms_output.put_line('abcdefghijklmnopqrstuvwxy hello world')\n");
            // Truncate empties sperrorlog, so the two failing selects leave a count of 2.
            Assert.Contains("         N\n----------\n         2\n", output);
            // Linesize 10 wraps server output at word boundaries. A word longer than 10 is cut at
            // 10 ("abcdefghij", "klmnopqrst"). "uvwxy hello" would be 11 characters, so hello
            // starts a new line, and "hello world" splits for the same reason.
            Assert.Contains("abcdefghij\nklmnopqrst\nuvwxy\nhello\nworld\n", output);
        }

        [Fact]
        public void AnUnsupportedCommandIsWarnedOfAndTheScriptGoesOn()
        {
            string output = Run("unsupported", "host ls\nset pagesize 10\nprompt goes on\n");

            // Both warnings are printed, and the whole output is compared, so nothing else appears
            // and the prompt after them still runs.
            Assert.Equal("Unsupported command beginning \"host ls\" - rest of line ignored.\nSET option \"pagesize\" is not supported - ignored.\ngoes on\n", output);
        }
    }
}
