/*
 * Tests the data explorer requests end to end against a server process connected as HR. The
 * HrExplorerDatabase fixture owns its own StandInDatabase, opens a server on a setup script
 * creating two related tables, a view, a sequence and the RAISE_SALARY procedure, runs it with
 * script/execute, then disposes that server. xUnit shares the fixture across all tests of
 * DataExplorerTests, and each test opens a fresh server with an empty document through Open.
 * Requests are answered directly, while result rows, parameter prompts and compile diagnostics
 * arrive as events that Open subscribes to and the tests search with WaitForEvent or Events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using ZalraNia.Localization;
using ZalraNia.ServerEventHandler;
using ZalraNia.Services.DataExplorer.Contracts;

namespace ZalraNia.Tests
{
    /// <summary>
    /// A stand-in database whose HR schema has two tables, a view, a sequence and the procedure RAISE_SALARY, made by a
    /// script run through the server
    /// </summary>
    public sealed class HrExplorerDatabase : IDisposable
    {
        public const string Uri = "file:///tmp/explorer.sql";

        /// <summary>
        /// Kept as a constant so FetchSource can compare the stored text exactly and the save test
        /// can build a broken version by replacing END;.
        /// </summary>
        public const string RaiseSalary =
            "CREATE OR REPLACE PROCEDURE RAISE_SALARY(p_id NUMBER, p_pct NUMBER) IS\nBEGIN\n" +
            "  UPDATE EMPLOYEES SET SALARY = SALARY * (1 + p_pct / 100) WHERE EMPLOYEE_ID = p_id;\nEND;";

        public StandInDatabase Database { get; } = new StandInDatabase();

        public HrExplorerDatabase()
        {
            // The "/" line after the procedure ends the PL/SQL block, whose inner semicolons do
            // not end the statement; this server is disposed once the script has run.
            using (LanguageServerProcess server = Open(
                "create table departments (department_id number(4) primary key, department_name varchar2(30) not null);\n" +
                "create table employees (employee_id number(6) primary key, last_name varchar2(25) not null, salary number(8,2),\n" +
                "  department_id number(4) references departments (department_id));\n" +
                "insert into departments values (10, 'Administration');\n" +
                "insert into employees values (100, 'King', 24000, 10);\n" +
                "insert into employees values (101, 'Kochhar', 17000, 10);\n" +
                "commit;\n" +
                "create view emp_names as select employee_id, last_name from employees;\n" +
                "create sequence employees_seq start with 200;\n" +
                RaiseSalary + "\n/\n"))
            {
                // Waits only for the request's answer; the fixture does not read the
                // script/message events the run produces.
                server.Request<JObject>("script/execute", new { ownerUri = Uri, executionId = "setup" });
            }
        }

        /// <summary>
        /// The server connected as HR, with the script open
        /// </summary>
        internal LanguageServerProcess Open(string script)
        {
            // Order matters: event listeners are registered before anything can emit them, and the
            // document is opened before the connect that names its uri.
            LanguageServerProcess server = Database.StartServer();
            server.Listen("script/message", "script/batchedMessage", "script/data", "script/userinputRequired", "textDocument/publishDiagnostics");
            server.Notify("textDocument/didOpen", new { textDocument = new { uri = Uri, languageId = "oraclesql", version = 1, text = script } });
            // Unlike Connect in ConnectionTests, this asserts the request's own answer and does
            // not wait for connection/complete.
            Assert.True(server.Request<bool>("connection/connect",
                new { ownerUri = Uri, connectionAttributes = StandInDatabase.Attributes("localhost/" + StandInDatabase.Service, "HR", "hr_pw") }));
            return server;
        }

        public void Dispose()
        {
            Database.Dispose();
        }
    }

    /// <summary>
    /// The data explorer's requests through the server process, connected as HR
    /// </summary>
    public class DataExplorerTests : IClassFixture<HrExplorerDatabase>
    {
        private const string Uri = HrExplorerDatabase.Uri;

        private readonly HrExplorerDatabase database;

        public DataExplorerTests(HrExplorerDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// Restrictions narrow getObjects: OwnerName selects the schema, ParentName the table or
        /// procedure whose children are listed.
        /// </summary>
        private static object OwnerName(string schema) => new { m_vRestrictionType = "OraDDEXRestriction_OwnerName", m_vRestriction = schema };

        private static object ParentName(string parent) => new { m_vRestrictionType = "OraDDEXRestriction_ParentObjectName", m_vRestriction = parent };

        private static List<JToken> GetObjects(LanguageServerProcess server, string type, params object[] restrictions)
        {
            // restrictions is the params array, sent empty when a call lists schemas.
            var response = server.Request<DataExplorerGetObjectsResponse>("dataExplorer/getObjects", new { ownerUri = Uri, type, restrictions });
            // Asserting Success here makes any caller fail at this point rather than on a missing
            // Objects list.
            Assert.Equal(DataExplorerGetObjectsMessageType.Success, response.MessageType);
            return response.Objects.Cast<JToken>().ToList();
        }

        private static JToken ShowEmployees(LanguageServerProcess server)
        {
            // The rows do not come in the answer; they arrive as script/data events tagged with
            // executionId show.
            server.Request<JObject>("dataExplorer/showObjectData", new { ownerUri = Uri, connectionUri = Uri, executionId = "show", schemaName = "HR", objectName = "EMPLOYEES" });
            // Last rather than First because Events keeps every event since Listen: the second
            // call in the RunCodeObject test must read the newer rows. Last throws
            // InvalidOperationException if no script/data event has been recorded yet.
            return server.Events.Last(e => e.Method == "script/data").Params;
        }

        private static DataExplorerSaveToDatabaseResponse Save(LanguageServerProcess server, string text, string modifiedDateTime = null)
        {
            // Closing and reopening puts the text to save into the document, since saveToDatabase
            // names it by fileUri and carries no text.
            server.Notify("textDocument/didClose", new { textDocument = new { uri = Uri } });
            server.Notify("textDocument/didOpen", new { textDocument = new { uri = Uri, languageId = "oraclesql", version = 1, text } });
            // checkObjectState is true exactly when a modifiedDateTime is passed, so calls without
            // one ask for no state check.
            return server.Request<DataExplorerSaveToDatabaseResponse>("dataExplorer/saveToDatabase", new
            {
                fileUri = Uri, ownerUri = Uri, objectType = "OraDDEX_Procedure", objectName = "RAISE_SALARY", schemaName = "HR",
                modifiedDateTime, checkObjectState = modifiedDateTime != null
            });
        }

        [Fact]
        public void GetObjectsListsSchemasTablesColumnsAndProcedures()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                // The two users of the StandInDatabase, in this order.
                Assert.Equal(new[] { "HR", "SCOTT" }, GetObjects(server, "OraDDEX_Schema").Select(o => (string)o["name"]));
                Assert.Equal(new[] { "DEPARTMENTS", "EMPLOYEES" }, GetObjects(server, "OraDDEX_RelationalTable", OwnerName("HR")).Select(o => (string)o["name"]));
                // Each column becomes name, type and precision, falling back to length when
                // precision is JSON null: salary number(8,2) gives SALARY NUMBER 8, last_name
                // varchar2(25) gives LAST_NAME VARCHAR2 25.
                Assert.Equal(new[] { "EMPLOYEE_ID NUMBER 6", "LAST_NAME VARCHAR2 25", "SALARY NUMBER 8", "DEPARTMENT_ID NUMBER 4" },
                    GetObjects(server, "OraDDEX_RelationalTableColumn", OwnerName("HR"), ParentName("EMPLOYEES"))
                        .Select(c => c["name"] + " " + c["dataTypeName"] + " " + (c["precision"].Type == JTokenType.Null ? c["length"] : c["precision"])));
                // Single throws if HR holds any procedure besides RAISE_SALARY.
                Assert.Equal("RAISE_SALARY VALID", GetObjects(server, "OraDDEX_Procedure", OwnerName("HR")).Select(o => o["name"] + " " + o["status"]).Single());
                Assert.Equal(new[] { "P_ID", "P_PCT" }, GetObjects(server, "OraDDEX_StoredProcedureParameter", OwnerName("HR"), ParentName("RAISE_SALARY")).Select(o => (string)o["name"]));
                Assert.Equal("EMPLOYEES_SEQ", (string)GetObjects(server, "OraDDEX_Sequence", OwnerName("HR")).Single()["name"]);
                // A third restriction keeps only primary keys; the one on EMPLOYEES is on
                // EMPLOYEE_ID, so Single must find exactly that.
                Assert.Equal("EMPLOYEE_ID PrimaryKey", GetObjects(server, "OraDDEX_RelationalTableConstraint", OwnerName("HR"), ParentName("EMPLOYEES"),
                    new { m_vRestrictionType = "OraDDEXRestriction_ConstraintType", m_vRestriction = "PrimaryKey" }).Select(o => o["columnName"] + " " + o["type"]).Single());
            }
        }

        [Fact]
        public void FetchSourceGivesTheProcedureToRecreateAndItsModifiedTime()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                var source = server.Request<DataExplorerFetchSourceResponse>("dataExplorer/fetchSource",
                    new { ownerUri = Uri, objectType = "OraDDEX_Procedure", objectName = "RAISE_SALARY", schemaName = "HR" });

                Assert.Equal(DataExplorerFetchMessageType.Success, source.MessageType);
                // Expected to match the CREATE OR REPLACE text exactly, without the "/" line of
                // the setup script.
                Assert.Equal(HrExplorerDatabase.RaiseSalary, source.SourceText);
                // Only the format is checked; this is the kind of value Save passes back for the
                // state check.
                Assert.True(DateTime.TryParse(source.ModifiedDateTime, out _));
            }
        }

        [Fact]
        public void BasicPropertiesOfATable()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                // Read as a raw JObject and its object property taken, rather than through a
                // response contract.
                JToken properties = server.Request<JObject>("dataExplorer/fetchBasicObjectProperties",
                    new { ownerUri = Uri, objectType = "OraDDEX_RelationalTable", objectName = "EMPLOYEES", schemaName = "HR" })["object"];

                Assert.True((bool)properties["objectExists"]);
                Assert.Equal(0, (int)properties["status"]);
                // Both strings are cast to DateTime before comparing; >= lets the two times be
                // equal.
                Assert.True((DateTime)properties["modifiedDateTime"] >= (DateTime)properties["createdDateTime"]);
            }
        }

        [Fact]
        public void SaveToDatabaseCompilesAChangedProcedureOrGivesItsErrors()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                // 2000-01-01 lies before the procedure was created, so with the state check on,
                // the save is expected to report ObjectChanged.
                Assert.Equal(DataExplorerSaveToDatabaseMessageType.ObjectChanged, Save(server, HrExplorerDatabase.RaiseSalary, "2000-01-01T00:00:00").MessageType);

                // No modifiedDateTime, so no state check: the text calling the undefined
                // NO_SUCH_PROC is compiled and must fail with PLS-00201.
                DataExplorerSaveToDatabaseResponse failed = Save(server, HrExplorerDatabase.RaiseSalary.Replace("END;", "  NO_SUCH_PROC;\nEND;"));
                Assert.Equal(DataExplorerSaveToDatabaseMessageType.CompilationError, failed.MessageType);
                Assert.Contains("PLS-00201", failed.Message);
                Assert.Equal(3, (int)server.WaitForEvent("textDocument/publishDiagnostics")["diagnostics"][0]["range"]["start"]["line"]);
                // The failed compile is expected to leave the stored procedure INVALID until the
                // next save.
                Assert.Equal("INVALID", (string)GetObjects(server, "OraDDEX_Procedure", OwnerName("HR")).Single()["status"]);

                // Passes back the ModifiedDateTime of the failed save so the state check finds the
                // object unchanged; the trailing "/" line must be accepted in the saved text.
                DataExplorerSaveToDatabaseResponse saved = Save(server, HrExplorerDatabase.RaiseSalary + "\n/\n", failed.ModifiedDateTime);
                Assert.Equal(DataExplorerSaveToDatabaseMessageType.Success, saved.MessageType);
                Assert.Equal("VALID", (string)GetObjects(server, "OraDDEX_Procedure", OwnerName("HR")).Single()["status"]);
            }
        }

        [Fact]
        public async Task RunCodeObjectAsksForTheParametersAndRunsTheProcedure()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                // Row index 1 is the second employee inserted by the setup script and column index
                // 2 is SALARY, read as text then parsed.
                decimal before = decimal.Parse((string)ShowEmployees(server)["rows"][1][2]);
                // Run on another task because the request does not answer until the parameters are
                // supplied below; it is awaited only after consumeUserInput.
                Task<RunCodeObjectResponse> run = Task.Run(() => server.Request<RunCodeObjectResponse>("dataExplorer/runCodeObject",
                    new { ownerUri = Uri, connectionUri = Uri, executionId = "run", objectType = "OraDDEX_Procedure", objectName = "RAISE_SALARY", schemaName = "HR", isProcedure = true }));

                JToken asked = server.WaitForEvent("script/userinputRequired");
                // The prompt lists the procedure's parameters in declaration order.
                Assert.Equal(new[] { "P_ID", "P_PCT" }, asked["inputVariables"].Select(v => (string)v["name"]));
                // Uses the same executionId, run, as the runCodeObject request, with values as
                // strings.
                server.Request<JObject>("script/consumeUserInput",
                    new { ownerUri = Uri, executionId = "run", inputVariables = new[] { new { name = "P_ID", value = "101" }, new { name = "P_PCT", value = "10" } } });

                Assert.Equal(RunCodeObjectResponseMessageType.Success, (await run).MessageType);
                // RAISE_SALARY multiplies SALARY by 1 + p_pct / 100, so p_pct 10 gives a factor of
                // 1.1: 17000 becomes 18700.
                Assert.Equal(before * 1.1m, decimal.Parse((string)ShowEmployees(server)["rows"][1][2]));
            }
        }

        [Fact]
        public void DescribeObjectGivesTheColumnsOfATable()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                var described = server.Request<DataExplorerDescribeObjectResponse>("dataExplorer/describeObject",
                    new { connectionUri = Uri, objectType = "OraDDEX_RelationalTable", objectName = "EMPLOYEES", schemaName = "HR" });

                Assert.Equal(DataExplorerDescribeObjectMessageType.Data, described.MessageType);
                // Folds \r\n to spaces so the HTML table row can be matched as one string; a bare
                // \n is left as it is.
                string text = described.Message.Replace("\r\n", " ");
                Assert.Contains("EMPLOYEE_ID </td> <td class = \"descColGap\"> NOT NULL </td> <td class = \"descColNoGap\"> NUMBER(6)", text);
                Assert.Contains("LAST_NAME", text);
                // VARCHAR2 lengths are expected with their BYTE semantics.
                Assert.Contains("VARCHAR2(25 BYTE)", text);
            }
        }

        [Fact]
        public void GenerateStatementGivesASelectAndAnInsert()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                // One request per statement type; everything else is fixed to HR.DEPARTMENTS.
                Func<string, DataExplorerGenerateStatementResponse> generate = type => server.Request<DataExplorerGenerateStatementResponse>("dataExplorer/generateStatement",
                    new { connectionUri = Uri, objectType = "OraDDEX_RelationalTable", objectName = "DEPARTMENTS", schemaName = "HR", statementType = type });

                Assert.Equal("SELECT DEPARTMENT_ID,\n       DEPARTMENT_NAME\nFROM HR.DEPARTMENTS;", generate("Select").Message);
                // Each column gets a default value and a comment with its type and nullability:
                // NULL for the NUMBER key, '' for the VARCHAR2 name.
                Assert.Equal("INSERT INTO HR.DEPARTMENTS (DEPARTMENT_ID, DEPARTMENT_NAME)\nVALUES (NULL /* NUMBER NOT NULL */,\n        '' /* VARCHAR2 NOT NULL */);",
                    generate("Insert").Message);
            }
        }

        [Fact]
        public void ShowObjectDataSendsTheRowsAsScriptData()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                JToken data = ShowEmployees(server);

                Assert.Equal(new[] { "EMPLOYEE_ID", "LAST_NAME", "SALARY", "DEPARTMENT_ID" }, data["columns"].Select(c => (string)c["name"]));
                // Index 1 is LAST_NAME; rows are expected in the order the setup script inserted
                // them.
                Assert.Equal(new[] { "King", "Kochhar" }, data["rows"].Select(r => (string)r[1]));
                // executionId comes back as given in the showObjectData request.
                Assert.Equal("show", (string)data["executionId"]);
            }
        }

        [Fact]
        public void ObjectThatDoesNotExistComesBackAsTheErrorMessageType()
        {
            using (LanguageServerProcess server = database.Open(string.Empty))
            {
                var described = server.Request<DataExplorerDescribeObjectResponse>("dataExplorer/describeObject",
                    new { connectionUri = Uri, objectType = "OraDDEX_RelationalTable", objectName = "NOPE", schemaName = "HR" });
                var source = server.Request<DataExplorerFetchSourceResponse>("dataExplorer/fetchSource",
                    new { ownerUri = Uri, objectType = "OraDDEX_Procedure", objectName = "NOPE", schemaName = "HR" });
                var statement = server.Request<DataExplorerGenerateStatementResponse>("dataExplorer/generateStatement",
                    new { connectionUri = Uri, objectType = "OraDDEX_RelationalTable", objectName = "NOPE", schemaName = "HR", statementType = "Select" });

                // Each request reports the missing object in its answer, not as a failed request:
                // describe with the database's ORA-04043 text, fetchSource and generateStatement
                // with localized messages.
                Assert.Equal((DataExplorerDescribeObjectMessageType.Error, "ORA-04043: object HR.NOPE does not exist"), (described.MessageType, described.Message));
                Assert.Equal((DataExplorerFetchMessageType.Error, LocalizedResources.OmoExceptionObjectDoesnotExist), (source.MessageType, source.Message));
                Assert.Equal((DataExplorerGenerateStatementMessageType.Error, LocalizedResources.ErrCannotGenerateStatement), (statement.MessageType, statement.Message));
            }
        }
    }
}
