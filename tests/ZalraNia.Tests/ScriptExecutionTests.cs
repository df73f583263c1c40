/*
 * Runs editor scripts through a server process with script/execute and checks what reaches the
 * editor. The checks cover feedback messages, data results with their text form and saved copy,
 * ORA errors turned into diagnostics, and a run limited to the statement at the cursor. They also
 * cover the ask, answer and cancel paths for a substitution variable. Open connects before opening
 * the document. Output flattens single messages and batches into one ordered list, and Messages
 * narrows that list to text feedback.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace ZalraNia.Tests
{
    /// <summary>
    /// Scripts of the editor run with script/execute, through the server process, connected as HR to a stand-in service
    /// </summary>
    public class ScriptExecutionTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase database;

        public ScriptExecutionTests(StandInDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// The server, connected as HR for the script, which is open in the workspace
        /// </summary>
        private LanguageServerProcess Open(string uri, string script)
        {
            LanguageServerProcess server = database.StartServer();
            // Registered before connect and didOpen so every script notification of the run is
            // recorded.
            server.Listen("script/batchedMessage", "script/message", "script/userinputRequired", "textDocument/publishDiagnostics");
            Assert.True(server.Request<bool>("connection/connect",
                new { ownerUri = uri, connectionAttributes = StandInDatabase.Attributes("localhost/" + StandInDatabase.Service, "HR", "hr_pw") }));
            server.Notify("textDocument/didOpen", new { textDocument = new { uri, languageId = "oraclesql", version = 1, text = script } });
            return server;
        }

        private static ScriptExecutionResponse Execute(LanguageServerProcess server, string uri, object selection = null)
        {
            // The executionId is always "run", which consumeUserInput and cancel below must
            // repeat. With no selection the whole document runs, as the first test shows.
            return server.Request<ScriptExecutionResponse>("script/execute", new { ownerUri = uri, executionId = "run", selection });
        }

        /// <summary>
        /// The messages and data results of the runs, in order, taken out of their batches
        /// </summary>
        private static List<JToken> Output(LanguageServerProcess server)
        {
            // A script/message event carries one message as its params, while a batchedMessage
            // carries a messageList whose children are taken in order.
            return server.Events.Where(e => e.Method == "script/message" || e.Method == "script/batchedMessage")
                .SelectMany(e => e.Method == "script/message" ? new[] { e.Params } : e.Params["messageList"].Children().ToArray())
                .ToList();
        }

        private static List<string> Messages(LanguageServerProcess server)
        {
            // Only entries whose message is a string count, trimmed of trailing newlines, so the
            // data results and their text are left out.
            return Output(server).Where(m => (string)m["requestMessageType"] == "script/message" && m["message"].Type == JTokenType.String)
                .Select(m => ((string)m["message"]).TrimEnd()).ToList();
        }

        [Fact]
        public void ScriptShowsFeedbackAndRowsAsTextAndData()
        {
            const string uri = "file:///tmp/run.sql";
            using (var server = Open(uri,
                "create table fruit (id number, name varchar2(20));\n" +
                "insert into fruit values (1, 'apple');\n" +
                "insert into fruit values (2, 'pear');\n" +
                "commit;\n" +
                "set feedback on\n" +
                "select id, name from fruit order by id;\n"))
            {
                ScriptExecutionResponse response = Execute(server, uri);

                Assert.Equal(ScriptExecutionMessageType.Message, response.MessageType);
                // The select produces no entry here; its row count appears in the data result's
                // text instead.
                Assert.Equal(new[] { "Table created.", "1 row inserted.", "1 row inserted.", "Commit complete." }, Messages(server));
                JToken data = Output(server).Single(m => (string)m["requestMessageType"] == "script/data");
                Assert.Equal(new[] { "ID", "NAME" }, data["columns"].Select(c => (string)c["name"]));
                Assert.Equal(new[] { "1", "apple", "2", "pear" }, data["rows"].SelectMany(r => r.Select(v => (string)v)));
                string[] lines = ((string)data["text"]).Split('\n').Select(l => l.TrimEnd()).ToArray();
                // NUMBER is right-aligned in 10 characters and VARCHAR2(20) takes 20. After the
                // blank line comes the feedback that set feedback on enables.
                Assert.Equal(new[] { "        ID NAME", "---------- --------------------", "         1 apple", "         2 pear", "", "2 rows selected." },
                    lines.Take(6));

                string file = Path.Combine(database.Folder, "fruit.txt");
                ScriptExecutionResponse saved = server.Request<ScriptExecutionResponse>("script/saveQueryResult",
                    new { ownerUri = uri, queryId = (string)data["queryId"], queryResultId = (string)data["queryResultId"], filePath = file });
                Assert.Equal(ScriptExecutionMessageType.Message, saved.MessageType);
                // The saved file holds the header, separator and two rows, the first four text
                // lines, without the blank line or the row count.
                Assert.Equal(lines.Take(4), File.ReadAllLines(file).Select(l => l.TrimEnd()));
            }
        }

        [Fact]
        public void MissingTableGivesItsOraErrorAndADiagnosticAtItsLine()
        {
            const string uri = "file:///tmp/error.sql";
            using (var server = Open(uri, "select 1 from dual;\n\nselect *\n  from nosuch;\n"))
            {
                Execute(server, uri);

                Assert.Contains(Messages(server), m => m.Contains("ORA-00942"));
                JToken diagnostic = server.WaitForEvent("textDocument/publishDiagnostics")["diagnostics"].Single();
                Assert.Equal((942, 3, 7), ((int)diagnostic["code"], (int)diagnostic["range"]["start"]["line"], (int)diagnostic["range"]["start"]["character"]));
            }
        }

        [Fact]
        public void ExecuteAtTheCursorRunsOnlyTheStatementThere()
        {
            const string uri = "file:///tmp/cursor.sql";
            using (var server = Open(uri, "select 'first' as what from dual;\nselect 'second'\n  as what from dual;\n"))
            {
                // The empty selection lies inside the two-line second statement, so only it runs
                // and the single data result holds "second".
                Execute(server, uri, new { startLine = 2, startColumn = 4, endLine = 2, endColumn = 4 });

                JToken data = Output(server).Single(m => (string)m["requestMessageType"] == "script/data");
                Assert.Equal("second", (string)data["rows"][0][0]);
            }
        }

        /// <summary>
        /// Runs a script that asks for &name in the background, until it waits for the answer
        /// </summary>
        private static Task<ScriptExecutionResponse> ExecuteUntilAsked(LanguageServerProcess server, string uri)
        {
            // Execute blocks until the run ends, which needs the answer, so it runs on a pool
            // thread while this thread waits for the prompt.
            Task<ScriptExecutionResponse> run = Task.Run(() => Execute(server, uri));
            JToken asked = server.WaitForEvent("script/userinputRequired");
            Assert.Equal("name", (string)asked["inputVariables"][0]["name"]);
            return run;
        }

        [Fact]
        public async Task SubstitutionVariableIsAskedForAndTheAnswerUsed()
        {
            const string uri = "file:///tmp/input.sql";
            using (var server = Open(uri, "select '&name' as greeting from dual;\n"))
            {
                Task<ScriptExecutionResponse> run = ExecuteUntilAsked(server, uri);

                ConsumeUserInputResponse answered = server.Request<ConsumeUserInputResponse>("script/consumeUserInput",
                    new { ownerUri = uri, executionId = "run", inputVariables = new[] { new { name = "name", value = "Ada" } } });

                Assert.Equal(ConsumeUserInputResponseMessageType.Success, answered.MessageType);
                Assert.Equal(ScriptExecutionMessageType.Message, (await run).MessageType);
                Assert.Equal("Ada", (string)Output(server).Single(m => (string)m["requestMessageType"] == "script/data")["rows"][0][0]);
            }
        }

        [Fact]
        public async Task CancelEndsARunThatWaitsForTheUser()
        {
            const string uri = "file:///tmp/cancel.sql";
            using (var server = Open(uri, "select '&name' as greeting from dual;\nprompt not reached\n"))
            {
                Task<ScriptExecutionResponse> run = ExecuteUntilAsked(server, uri);

                // Cancelling while the run waits for input is answered as a message. The waiting
                // run then ends as an error, with no data and without reaching the prompt that
                // follows.
                ScriptExecutionResponse cancelled = server.Request<ScriptExecutionResponse>("script/cancel", new { ownerUri = uri, executionId = "run" });

                Assert.Equal(ScriptExecutionMessageType.Message, cancelled.MessageType);
                Assert.Equal(ScriptExecutionMessageType.Error, (await run).MessageType);
                Assert.DoesNotContain(Output(server), m => (string)m["requestMessageType"] == "script/data");
                Assert.DoesNotContain(Messages(server), m => m.Contains("not reached"));
            }
        }
    }
}
