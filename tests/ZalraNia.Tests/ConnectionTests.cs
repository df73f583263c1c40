/*
 * Tests the server's connection requests end to end by running it as a separate process against a
 * shared StandInDatabase. The fixture writes a users file and a tnsnames.ora into a fresh
 * temporary folder. xUnit's IClassFixture gives all tests one instance and disposes it, deleting
 * the folder, after them. Each server test starts its own server through StartServer and reads
 * results from the request's answer or from the connection/complete and
 * connection/dbConnectDisconnect events StartServer subscribes to. The last two tests call
 * OracleManagedDataAccessDbProvider directly, with no server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Oracle.Management.Omo;
using Oracle.Management.Omo.DbProviders;
using Xunit;
using ZalraNia.Localization;
using ZalraNia.Services.ConnectionManager.Contracts;

namespace ZalraNia.Tests
{
    /// <summary>
    /// A stand-in database service FREEPDB1 with the users HR and SCOTT, in a temporary folder, and a
    /// tnsnames.ora with two aliases of it.
    /// </summary>
    public sealed class StandInDatabase : IDisposable
    {
        public const string Service = "FREEPDB1";

        /// <summary>
        /// Evaluated once per instance; the Guid in "N" format (32 hex digits) gives each fixture
        /// its own folder, and Root and TnsAdmin derive from it so Dispose removes everything at
        /// once.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "zalrania-standin-" + Guid.NewGuid().ToString("N"));

        public string Root => Path.Combine(Folder, "root");

        public string TnsAdmin => Path.Combine(Folder, "tns");

        public StandInDatabase()
        {
            Directory.CreateDirectory(Path.Combine(Root, Service));
            // One USER/password pair per line; tests connect as HR with hr_pw and SCOTT with
            // tiger, and expect ORA-01017 for any other password.
            File.WriteAllText(Path.Combine(Root, Service, "users"), "HR/hr_pw\nSCOTT/tiger\n");
            Directory.CreateDirectory(TnsAdmin);
            // Yields three aliases: HRDB spread over several lines, and SALES and SALES.WORLD
            // declared together, separated by a comma; the leading # line is a comment and yields
            // none.
            File.WriteAllText(Path.Combine(TnsAdmin, "tnsnames.ora"),
                "# test aliases\n" +
                "HRDB =\n  (DESCRIPTION =\n    (ADDRESS = (PROTOCOL = TCP)(HOST = localhost)(PORT = 1521))\n    (CONNECT_DATA = (SERVICE_NAME = " + Service + "))\n  )\n" +
                "SALES, SALES.WORLD = (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = 127.0.0.1)(PORT = 1521))(CONNECT_DATA = (SERVICE_NAME = " + Service + ")))\n");
        }

        /// <summary>
        /// Starts the server with ORACLE_STANDIN_ROOT set, and TNS_ADMIN if withTnsAdmin
        /// </summary>
        internal LanguageServerProcess StartServer(bool withTnsAdmin = true)
        {
            var environment = new Dictionary<string, string> { { "ORACLE_STANDIN_ROOT", Root } };
            // Left out when a test hands the folder to the server through its own requests, as
            // DataSourcesOfTnsNamesAndConnectThroughAliasAfterTnsUpdate does.
            if (withTnsAdmin)
            {
                environment.Add("TNS_ADMIN", TnsAdmin);
            }
            var server = new LanguageServerProcess(environment);
            // initialize is sent before any other request, as the language server protocol
            // expects; capabilities goes out empty.
            server.Request<JObject>("initialize", new { rootPath = Folder, capabilities = new { } });
            // Subscribing before any test request means events fired by a later connect are
            // already recorded when Connect or WaitForEvent looks for them.
            server.Listen("connection/complete", "connection/dbConnectDisconnect");
            return server;
        }

        public static object Attributes(string dataSource, string user, string password)
        {
            // The password goes out as character codes, so "tiger" becomes [116, 105, 103, 101,
            // 114]; null values are sent as null fields, which
            // ConnectErrorsComeBackInConnectionComplete uses to provoke missing-parameter errors.
            return new { dataSource, userID = user, password = password?.Select(c => (int)c).ToList() };
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    public class ConnectionTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase database;

        public ConnectionTests(StandInDatabase database)
        {
            this.database = database;
        }

        private static ConnectionCompleteRequestParameters Connect(LanguageServerProcess server, string uri, object attributes)
        {
            // The request's own boolean answer is ignored; the outcome, failures included, arrives
            // in a connection/complete event.
            server.Request<bool>("connection/connect", new { ownerUri = uri, connectionAttributes = attributes });
            // Filtering on uri matters because Events keeps every event since Listen, so a test
            // with several connects would otherwise pick up an earlier one.
            return server.WaitForEvent("connection/complete", e => (string)e["uri"] == uri).ToObject<ConnectionCompleteRequestParameters>();
        }

        [Fact]
        public void ConnectThroughEZConnectThenDisconnect()
        {
            using (var server = database.StartServer())
            {
                // EZConnect form host/service, localhost/FREEPDB1, with no alias lookup.
                var complete = Connect(server, "file:///connect.sql", StandInDatabase.Attributes("localhost/" + StandInDatabase.Service, "HR", "hr_pw"));

                Assert.True(string.IsNullOrEmpty(complete.ErrorMessage), complete.ErrorMessage);
                Assert.Equal("HR", complete.ConnectionSummary.UserID);
                Assert.Equal("HR", complete.currentSchema);
                Assert.True(Guid.TryParse(complete.ConnectionId, out _));
                Assert.True((bool)server.WaitForEvent("connection/dbConnectDisconnect")["connected"]);

                Assert.True(server.Request<bool>("connection/disconnect", new { uri = "file:///connect.sql" }));
                // Matching on connected false skips the earlier connect event still in the queue.
                server.WaitForEvent("connection/dbConnectDisconnect", e => !(bool)e["connected"]);
                // With the connect finished and disconnected, nothing is pending, so cancelconnect
                // answers false.
                Assert.False(server.Request<bool>("connection/cancelconnect", new { uri = "file:///connect.sql" }));
            }
        }

        [Fact]
        public void ConnectErrorsComeBackInConnectionComplete()
        {
            using (var server = database.StartServer())
            {
                var wrongPassword = Connect(server, "file:///bad.sql", StandInDatabase.Attributes("localhost/" + StandInDatabase.Service, "HR", "nope"));
                // ErrorNumber carries the numeric part of the ORA-01017 code found in the message.
                Assert.Equal(1017, wrongPassword.ErrorNumber);
                Assert.Contains("ORA-01017", wrongPassword.ErrorMessage);

                var noUser = Connect(server, "file:///nouser.sql", StandInDatabase.Attributes("localhost/" + StandInDatabase.Service, null, "hr_pw"));
                Assert.Equal(LocalizedResources.ErrorConnectionServiceNullRequestParamsUserName, noUser.ErrorMessage);

                var noDataSource = Connect(server, "file:///nods.sql", StandInDatabase.Attributes(null, "HR", "hr_pw"));
                Assert.Equal(LocalizedResources.ErrorConnectionServiceNullRequestParamsDataSource, noDataSource.ErrorMessage);
            }
        }

        [Fact]
        public void DataSourcesOfTnsNamesAndConnectThroughAliasAfterTnsUpdate()
        {
            using (var server = database.StartServer(withTnsAdmin: false))
            {
                var sources = server.Request<GetDataSourcesResponse>("connection/getDataSources", new { location = database.TnsAdmin, ownerUri = "file:///alias.sql" });
                // Assert.Equal on sequences also checks order, here the order of the aliases in
                // the file.
                Assert.Equal(new[] { "HRDB", "SALES", "SALES.WORLD" }, sources.dataSources);

                // Gives the server, started without TNS_ADMIN, the folder to resolve HRDB from
                // before the connect.
                server.Notify("connection/tnsupdated", new { tnsAdmin = database.TnsAdmin, updated = true });
                // User given as lowercase hr, yet currentSchema is expected as HR.
                var complete = Connect(server, "file:///alias.sql", StandInDatabase.Attributes("HRDB", "hr", "hr_pw"));

                Assert.True(string.IsNullOrEmpty(complete.ErrorMessage), complete.ErrorMessage);
                Assert.Equal("HR", complete.currentSchema);
            }
        }

        [Fact]
        public void SchemasOfTheDatabaseOrTheConnectError()
        {
            using (var server = database.StartServer())
            {
                var schemas = server.Request<GetSchemasResponse>("connection/getSchemas",
                    new { ownerUri = "file:///schemas.sql", connectionAttributes = StandInDatabase.Attributes("SALES", "SCOTT", "tiger") });
                Assert.Null(schemas.ErrorMessage);
                Assert.Equal("SCOTT", schemas.UserIdUsedToConnect);
                Assert.Contains("HR", schemas.Schemas);
                Assert.Contains("SCOTT", schemas.Schemas);

                // A wrong password comes back as ErrorMessage with Schemas null, not as a failed
                // request.
                var failed = server.Request<GetSchemasResponse>("connection/getSchemas",
                    new { ownerUri = "file:///schemas.sql", connectionAttributes = StandInDatabase.Attributes("SALES", "SCOTT", "lion") });
                Assert.Null(failed.Schemas);
                Assert.Contains("ORA-01017", failed.ErrorMessage);
            }
        }

        [Fact]
        public void TnsNamesAliasesSkipCommentsAndFollowIncludes()
        {
            string folder = Path.Combine(database.Folder, "ifile");
            Directory.CreateDirectory(folder);
            // The # comment runs to the end of its line, so B is no alias though it sits inside
            // A's description; IFILE names more.ora in the same folder, whose alias C must appear.
            File.WriteAllText(Path.Combine(folder, "tnsnames.ora"),
                "A = (DESCRIPTION = (ADDRESS = (HOST = h)) # B = (not an alias)\n  (CONNECT_DATA = (SERVICE_NAME = s)))\nIFILE = more.ora\n");
            File.WriteAllText(Path.Combine(folder, "more.ora"), "C =\n (DESCRIPTION = (CONNECT_DATA = (SID = x)))\n");

            Hashtable aliases = new OracleManagedDataAccessDbProvider().GetDbProviderDataSources(Path.Combine(folder, "tnsnames.ora"));

            Assert.Equal(new[] { "A", "C" }, aliases.Keys.Cast<string>().OrderBy(k => k));
            // A's value keeps the space before the comment and the newline after it, but drops the
            // comment text.
            Assert.Equal("(DESCRIPTION = (ADDRESS = (HOST = h)) \n  (CONNECT_DATA = (SERVICE_NAME = s)))", aliases["A"]);
        }

        [Fact]
        public void ConnectionStringPartsAreReadByKeyWhateverTheirCase()
        {
            // Keys differ in case, the password is quoted because it contains the ; separator, and
            // no proxy user key is given.
            new OracleManagedDataAccessDbProvider().GetConnectionInfoFromConnectionString(
                "data source=localhost/FREEPDB1;User Id=hr;Password=\"a;b\";DBA Privilege=SYSDBA",
                out string user, out string proxyUser, out string password, out string privilege, out string dataSource);

            // The quotes around a;b are dropped, and the absent proxy user comes back as an empty
            // string, not null.
            Assert.Equal(("hr", "", "a;b", "SYSDBA", "localhost/FREEPDB1"), (user, proxyUser, password, privilege, dataSource));
        }
    }
}
