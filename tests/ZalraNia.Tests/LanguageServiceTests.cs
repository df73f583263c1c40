/*
 * Exercises the server's completion, document-symbol and query-bookmark requests against an HR
 * schema. HrObjectsDatabase builds that schema once per test class by running a setup script
 * through script/execute. Its Open starts a server, registers the intellisense and script
 * notifications with Listen, then opens the document and connects as HR, in that order. The tests
 * then read the notifications the server recorded. Each test sends JSON-RPC requests for one
 * document URI and compares the returned names, line ranges or rows with fixed lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZalraNia.Tests
{
    /// <summary>
    /// A stand-in database whose HR schema has a table, a view, a procedure and a package, made by a script run
    /// through the server
    /// </summary>
    public sealed class HrObjectsDatabase : IDisposable
    {
        /// <summary>
        /// Every server the fixture starts connects to this database, and Dispose releases it, so
        /// the schema built in the constructor lasts for the whole test class.
        /// </summary>
        public StandInDatabase Database { get; } = new StandInDatabase();

        public HrObjectsDatabase()
        {
            const string uri = "file:///tmp/hr-objects.sql";
            // The script creates the EMPLOYEES table with two rows, the EMP_NAMES view, the LOG_IT
            // procedure and the EMP_PKG package with COUNT_EMPS and HIRE. The completion lists
            // asserted below are exactly these names, so adding an object here changes those
            // expectations.
            using (LanguageServerProcess server = Open(uri,
                "create table employees (employee_id number, first_name varchar2(20), last_name varchar2(25));\n" +
                "insert into employees values (100, 'Steven', 'King');\n" +
                "insert into employees values (101, 'Neena', 'Kochhar');\n" +
                "commit;\n" +
                "create view emp_names as select first_name, last_name from employees;\n" +
                "create procedure log_it(p_msg in varchar2) is\nbegin\n  null;\nend;\n/\n" +
                "create package emp_pkg as\n  function count_emps return number;\n  procedure hire(p_name in varchar2);\nend emp_pkg;\n/\n"))
            {
                // The rows are committed in the script, so the servers started later by each test
                // see them after this setup server is disposed.
                server.Request<JObject>("script/execute", new { ownerUri = uri, executionId = "setup" });
            }
        }

        /// <summary>
        /// The server with a script open and connected as HR
        /// </summary>
        internal LanguageServerProcess Open(string uri, string script)
        {
            LanguageServerProcess server = Database.StartServer();
            // Registered before didOpen and connect, so the notifications those steps cause are
            // among the recorded events that tests read and wait for.
            server.Listen("intellisense/schemaList", "intellisense/allObjects", "intellisense/columns", "intellisense/publicSynonyms", "intellisense/ready",
                "script/batchedMessage", "script/message");
            server.Notify("textDocument/didOpen", new { textDocument = new { uri, languageId = "oraclesql", version = 1, text = script } });
            // A refused connection fails the test here, before any completion or bookmark
            // assertion runs against an unconnected document.
            Assert.True(server.Request<bool>("connection/connect",
                new { ownerUri = uri, connectionAttributes = StandInDatabase.Attributes("localhost/" + StandInDatabase.Service, "HR", "hr_pw") }));
            return server;
        }

        public void Dispose()
        {
            Database.Dispose();
        }
    }

    /// <summary>
    /// Completion, document symbols and query bookmarks, through the server process
    /// </summary>
    public class LanguageServiceTests : IClassFixture<HrObjectsDatabase>
    {
        private readonly HrObjectsDatabase database;

        public LanguageServiceTests(HrObjectsDatabase database)
        {
            this.database = database;
        }

        private static List<string> Complete(LanguageServerProcess server, string uri, int line, int character)
        {
            // Position is zero-based line and character. Only each item's name is kept, in the
            // server's order, so assertions compare ordered lists.
            return server.Request<JArray>("textDocument/completion", new { textDocument = new { uri }, position = new { line, character } })
                .Select(item => (string)item["name"]).ToList();
        }

        [Fact]
        public void MetadataEventsThenReadyAndCompletionOfColumnsAndSchemaObjects()
        {
            const string uri = "file:///tmp/completion.sql";
            using (LanguageServerProcess server = database.Open(uri, "select * from HR.EMPLOYEES.\nselect * from HR.\nexec emp_pkg.\nwhere a = \n"))
            {
                server.WaitForEvent("intellisense/ready", e => (string)e["uri"] == uri);
                List<string> events = server.Events.Where(e => e.Method.StartsWith("intellisense/")).Select(e => e.Method).ToList();
                // The check covers every intellisense event recorded up to ready. publicSynonyms
                // is listened for but must not have arrived, and schemaList, allObjects and
                // columns must come in this order.
                Assert.Equal(new[] { "intellisense/schemaList", "intellisense/allObjects", "intellisense/columns", "intellisense/ready" }, events);
                // SCOTT in the schema list shows that schemas other than the connected HR are
                // listed.
                Assert.Contains("SCOTT", server.WaitForEvent("intellisense/schemaList")["schemaList"].Values<string>());

                // After a table name and a dot, the table's columns come back in their table
                // order.
                Assert.Equal(new[] { "EMPLOYEE_ID", "FIRST_NAME", "LAST_NAME" }, Complete(server, uri, 0, 27));
                Assert.Equal(new[] { "EMPLOYEES", "EMP_NAMES", "EMP_PKG", "LOG_IT" }, Complete(server, uri, 1, 17));
                Assert.Equal(new[] { "COUNT_EMPS", "HIRE" }, Complete(server, uri, 2, 13));
                // Where no qualifier precedes the cursor, after "where a = " or on an empty line,
                // completion offers HR's schema objects.
                Assert.Equal(new[] { "EMPLOYEES", "EMP_NAMES", "EMP_PKG", "LOG_IT" }, Complete(server, uri, 3, 10));
                Assert.Equal(new[] { "EMPLOYEES", "EMP_NAMES", "EMP_PKG", "LOG_IT" }, Complete(server, uri, 4, 0));

                Assert.True(server.Request<bool>("connection/disconnect", new { uri }));
                // Once the owner URI is disconnected, the same position that listed three columns
                // returns no items.
                Assert.Empty(Complete(server, uri, 0, 27));
            }
        }

        [Fact]
        public void DocumentSymbolsOfProcedureAndPackageWithTheirLines()
        {
            const string uri = "file:///tmp/symbols.sql";
            // No connection is made, so document symbols come from the text alone.
            using (LanguageServerProcess server = database.Database.StartServer())
            {
                server.Notify("textDocument/didOpen", new { textDocument = new { uri, languageId = "oraclesql", version = 1, text =
                    "-- units\ncreate procedure log_it is\nbegin\n  null;\nend;\n/\ncreate package emp_pkg as\n  procedure hire;\nend;\n/\n" } });

                JArray symbols = server.Request<JArray>("textDocument/documentSymbol", new { textDocument = new { uri } });

                Assert.Equal(new[] { "log_it 1-5", "emp_pkg 6-9", "emp_pkg.hire 7-7" }, symbols.Select(s =>
                    ((string)s["containerName"] == null ? "" : s["containerName"] + ".") + s["name"] + " " + s["range"]["start"]["line"] + "-" + s["range"]["end"]["line"]));
            }
        }

        [Fact]
        public void BookmarkQueriesConnectFirstAndRunOfABookmark()
        {
            const string uri = "file:///tmp/bookmarks.sql";
            using (LanguageServerProcess server = database.Open(uri, "select 1 from dual;\n-- names\nselect first_name from employees;\nbegin\n  null;\nend;\n/\n"))
            {
                JObject bookmark = server.Request<JObject>("queryBookmarkManager/bookmarkQuery", new { ownerUri = uri });
                // The comment line "-- names" is not a query of its own. The PL/SQL block keeps
                // its closing slash, while plain statements end at their semicolon.
                Assert.Equal(new[] { "select 1 from dual;", "select first_name from employees;", "begin\n  null;\nend;\n/" }, bookmark["queries"].Values<string>());
                Assert.False((bool)bookmark["isInvalidQuery"]);

                // connectFirstSQL is true when the connect command is the script's first line and
                // false when it comes after a statement.
                Assert.True((bool)server.Request<JObject>("queryBookmarkManager/bookmarkQueryConnectFirstSQL",
                    new { ownerUri = uri, script = "connect hr/hr_pw@localhost/FREEPDB1\nselect 1 from dual;" })["connectFirstSQL"]);
                Assert.False((bool)server.Request<JObject>("queryBookmarkManager/bookmarkQueryConnectFirstSQL",
                    new { ownerUri = uri, script = "select 1 from dual;\nconnect hr/hr_pw@localhost/FREEPDB1" })["connectFirstSQL"]);

                server.Request<JObject>("queryBookmarkManager/runBookmarkQuery",
                    new { ownerUri = uri, executionId = "b1", sqlQuery = "select last_name from employees order by employee_id;" });
                // Ordered by employee_id, 100 and 101 give King then Kochhar. The rows arrive as a
                // script/data entry inside the batch tagged with this executionId.
                JToken data = server.WaitForEvent("script/batchedMessage", e => (string)e["executionId"] == "b1")["messageList"]
                    .Single(m => (string)m["requestMessageType"] == "script/data");
                Assert.Equal(new[] { "King", "Kochhar" }, data["rows"].Select(r => (string)r[0]));
            }
        }
    }
}
