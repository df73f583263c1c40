/*
 * Drives the SQL*Plus engine directly through OracleSQLPlusIntegrator, without a server process,
 * and checks the events it sends toward the editor. Connect sets ORACLE_STANDIN_ROOT to the
 * fixture's Root and opens an HR connection with the managed provider. It then hands that
 * connection and an EditorChannel to InitializeSQLPlusSession. EditorChannel ignores handler
 * registration, keeps each sent event, and Items unpacks batches into sending order. One test runs
 * a mixed script; a theory checks abbreviated commands, option values and error paths by the
 * output's last line.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Oracle.Management.Omo;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.Services.ConnectionManager;
using ZalraNia.Services.ScriptExecutionService;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace ZalraNia.Tests
{
    public class SqlPlusEngineTests : IClassFixture<StandInDatabase>
    {
        /// <summary>
        /// Takes the events the engine sends to the editor
        /// </summary>
        private class EditorChannel : ICommunicationManager
        {
            /// <summary>
            /// Events are kept in the order they are sent, with batches stored whole until Items
            /// unpacks them.
            /// </summary>
            public List<object> Events { get; } = new List<object>();

            /// <summary>
            /// Registration is ignored because the engine only sends events in these tests.
            /// </summary>
            public void AddRequestHandler<TArguments, TResult>(RequestStronglyTyped<TArguments, TResult> request, System.Func<IContext<TResult>, TArguments, Task<TResult>> handler, bool replaceRequest = false)
            {
            }

            public void AddEventListenerHandler<TParams>(EventStronglyTyped<TParams> eventtoAdd, System.Func<IContext, TParams, Task> handler, bool replaceEvent = false)
            {
            }

            public Task SendEventToChannelAsync<TParams>(EventStronglyTyped<TParams> eventRaised, TParams parameters)
            {
                Events.Add(parameters);
                return Task.CompletedTask;
            }

            public List<object> Items()
            {
                // Each batched message is replaced by its MessageList entries in place, so Items
                // keeps one ordered stream of messages and data.
                return Events.SelectMany(e => e is ScriptExecutionBatchedMessageEventParams batch ? batch.MessageList.Cast<object>() : new[] { e }).ToList();
            }
        }

        private readonly StandInDatabase database;

        public SqlPlusEngineTests(StandInDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// A session as the integrator makes it, connected as HR to the stand-in service
        /// </summary>
        private (OracleSQLPlusIntegrator, EditorChannel) Connect()
        {
            // Environment variables are process-wide, so this is set before the provider and
            // connection are created.
            System.Environment.SetEnvironmentVariable("ORACLE_STANDIN_ROOT", database.Root);
            DbProvider provider = ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);
            DbConnection connection = provider.CreateDbProviderConnection("User Id=HR;Password=hr_pw;Data Source=localhost/" + StandInDatabase.Service, null, null);
            connection.Open();

            var channel = new EditorChannel();
            var request = new ScriptExecutionRequestParams { OwnerUri = "file:///tmp/script.sql", ExecutionId = "1" };
            var integrator = new OracleSQLPlusIntegrator(channel, request);
            // The session must be initialized with the open connection before ExecuteScript is
            // called.
            integrator.InitializeSQLPlusSession(connection, provider, null, null, new Queries(), Path.GetTempPath(), request.OwnerUri, false, null);
            return (integrator, channel);
        }

        [Fact]
        public void ScriptRunsThroughTheSessionAndItsOutputReachesTheEditor()
        {
            (OracleSQLPlusIntegrator integrator, EditorChannel channel) = Connect();
            string script =
                "create table t1 (id number, name varchar2(20));\n" +
                "insert into t1 values (1, 'one');\n" +
                "define n = 2\n" +
                "insert into t1 values (&n, 'two');\n" +
                "select id, name from t1 order by id;\n" +
                "set serveroutput on\n" +
                "show serveroutput\n" +
                "begin\n" +
                "  dbms_output.put_line('rows: ' || 2);\n" +
                "end;\n" +
                "/\n";

            // The assertions read the channel and session.IsCompleted right after this call
            // returns.
            integrator.ExecuteScript(script, ScriptExecutionRequestSource.ScriptExecution, ScriptSourceType.Text);

            List<object> items = channel.Items();
            // The select produces no message with text, only the data result, so it does not
            // appear here. The insert using &n is echoed as old and new lines.
            Assert.Equal(new[]
                {
                    "Table created.", "1 row inserted.", "old   1: insert into t1 values (&n, 'two')", "new   1: insert into t1 values (2, 'two')",
                    "1 row inserted.", "serveroutput ON SIZE UNLIMITED FORMAT WORD_WRAPPED", "rows: 2", "PL/SQL procedure successfully completed.",
                },
                items.OfType<ScriptExecutionMessageEventParams>().Where(m => m.Message != null).Select(m => m.Message.TrimEnd()));
            // The DBMS_OUTPUT line is marked for server output and keeps its trailing newline.
            Assert.Equal(OutputTarget.ServerOutput, items.OfType<ScriptExecutionMessageEventParams>().Single(m => m.Message == "rows: 2\n").OutputTarget);
            ScriptExecutionDataEventParams data = items.OfType<ScriptExecutionDataEventParams>().Single();
            Assert.Equal(new[] { "ID", "NAME" }, data.Columns.Select(c => c.Name));
            // Values are turned to strings with ?. so a null value compares as null.
            Assert.Equal(new[] { new[] { "1", "one" }, new[] { "2", "two" } }, data.Rows.Select(r => r.Select(v => v?.ToString())));
            Assert.True(integrator.session.IsCompleted);
        }

        /// <summary>
        /// The rules the SQL*Plus commands rest on: abbreviated commands and options, their values and their error paths
        /// </summary>
        [Theory]
        [InlineData("set lin 100\nsho lin", "linesize 100")]
        [InlineData("set serverout on size 5000 for wra\nsho serverout", "serveroutput ON SIZE 5000 FORMAT WRAPPED")]
        [InlineData("set autot on exp\nsho autot", "autotrace ON EXPLAIN")]
        [InlineData("create table ac (a number);\nset autocommit 2\ninsert into ac values (1);\ninsert into ac values (2);", "Commit complete.")]
        [InlineData("set linesize abc", "SP2-0268: linesize option not a valid number")]
        [InlineData("set autocommit abc", "Usage: SET AUTO[COMMIT] {OFF | ON | IMM[EDIATE] | n}")]
        [InlineData("define nosuch", "SP2-0135: symbol NOSUCH is UNDEFINED")]
        [InlineData("print nosuch", "SP2-0552: Bind variable \"NOSUCH\" not declared.")]
        [InlineData("save create", "SP2-0108: The names CREATE, REPLACE, APPEND, and abbreviations may not be used")]
        [InlineData("timing stop", "SP2-0326: no timing elements to stop")]
        public void CommandOptionsAbbreviationsAndErrorsGiveSqlPlusOutput(string script, string lastLine)
        {
            (OracleSQLPlusIntegrator integrator, EditorChannel channel) = Connect();

            // A newline is added so the last command is complete. Only the final line of all
            // messages, trimmed at the end, is compared; for example, autocommit 2 commits after
            // the second insert.
            integrator.ExecuteScript(script + "\n", ScriptExecutionRequestSource.ScriptExecution, ScriptSourceType.Text);

            string output = string.Concat(channel.Items().OfType<ScriptExecutionMessageEventParams>().Select(m => m.Message));
            Assert.EndsWith(lastLine, output.TrimEnd());
        }
    }
}
