/*
 * Tests a language server's lifecycle, both as a child process reached over standard input and
 * output and as an in-process workspace service. Most tests start the server through
 * LanguageServerProcess and exchange JSON-RPC messages with it, using Request for calls that
 * expect an answer and Notify for one-way messages. The exchange must begin with initialize. One
 * test writes raw framed bytes so that it can send parameters of the wrong shape. The last test
 * calls WorkspaceService directly, with no process, to follow one file through open, change and
 * close.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using ZalraNia.Contract;
using ZalraNia.Services.Workspace;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Tests
{
    public class LifecycleTests
    {
        [Fact]
        public void InitializeCapabilitiesShutdownAndExitEndTheProcess()
        {
            using (var server = new LanguageServerProcess())
            {
                JObject initialized = server.Request<JObject>("initialize", new { rootPath = Path.GetTempPath(), capabilities = new { } });
                Assert.Equal((int)TextDocumentSyncKind.Incremental, (int)initialized["capabilities"]["textDocumentSync"]);
                server.Notify("initialized", new { });

                JObject listed = server.Request<JObject>("capabilities/list", new { hostName = "test" });
                // The capabilities/list answer must match, token for token, the capabilities
                // already returned by initialize.
                Assert.True(JToken.DeepEquals(initialized["capabilities"], listed["capabilities"]));

                Assert.True(server.Request<bool>("shutdown", null));
                server.Notify("exit", null);

                // Exit comes after a successful shutdown, and the process must then end on its own
                // within 30 seconds.
                Assert.True(server.Process.WaitForExit(30000));
                Assert.Contains("Launching the server", File.ReadAllText(server.LogFile));
            }

            // a request whose parameters don't fit its type is answered with an error
            using (Process process = LanguageServerProcess.Start(new string[0]))
            {
                byte[] request = Encoding.UTF8.GetBytes("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"initialize\",\"params\":\"abc\"}");
                // The header counts bytes, so the length is taken from the UTF-8 encoding rather
                // than from the string.
                process.StandardInput.BaseStream.Write(Encoding.UTF8.GetBytes($"Content-Length: {request.Length}\r\n\r\n"));
                process.StandardInput.BaseStream.Write(request);
                process.StandardInput.BaseStream.Flush();
                // Reading runs on a separate task so that a server which never answers fails the
                // Wait timeout below instead of blocking the test.
                Task<string> answer = Task.Run(() =>
                {
                    // The header line splits on the colon into " N", and int.Parse accepts the
                    // leading space; the next ReadLine consumes the blank separator line.
                    int length = int.Parse(process.StandardOutput.ReadLine().Split(':')[1]);
                    process.StandardOutput.ReadLine();
                    char[] body = new char[length];
                    process.StandardOutput.ReadBlock(body, 0, length);
                    return new string(body);
                });

                Assert.True(answer.Wait(LanguageServerProcess.Timeout));
                JObject response = JObject.Parse(answer.Result);
                // The integer id 1 converts to the string "1".
                Assert.Equal("1", (string)response["id"]);
                Assert.Contains("InitializeRequest", (string)response["error"]["message"]);
                process.Kill();
            }
        }

        [Fact]
        public void BadLogLevelIsRefused()
        {
            using (var process = LanguageServerProcess.Start(new[] { "-LogLevel", "nonsense" }))
            {
                // Standard error is read to its end before waiting, so the process can finish
                // writing and close the stream first.
                string error = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(30000));
                Assert.NotEqual(0, process.ExitCode);
                Assert.Contains("Incorrect parameter -LogLevel nonsense", error);
            }
        }

        [Fact]
        public void ConfigurationChangeTurnsLoggingOff()
        {
            using (var server = new LanguageServerProcess())
            {
                server.Request<JObject>("initialize", new { rootPath = Path.GetTempPath(), capabilities = new { } });
                server.Notify("workspace/didChangeConfiguration", new { settings = new { oracledevtools = new { logging = new { enable = false } } } });
                server.Request<JObject>("capabilities/list", new { });
                // The size is measured only after a request has been answered following the
                // configuration notification. The second request must then leave the log
                // unchanged.
                long length = new FileInfo(server.LogFile).Length;

                server.Request<JObject>("capabilities/list", new { });

                Assert.Equal(length, new FileInfo(server.LogFile).Length);
            }
        }

        [Fact]
        public async Task OpenChangeAndCloseKeepTheWorkspaceCopy()
        {
            // A null first argument is passed to each processor below.
            var service = new WorkspaceService { Workspace = new Workspace() };
            string uri = "file:///tmp/lifecycle.sql";
            await service.DidOpenTextDocumentNotificationProcessorAsync(null, new DidOpenTextDocumentParams
            {
                TextDocument = new TextDocumentItem { Uri = uri, Text = "select 1\nfrom dual;" }
            });
            await service.DidChangeTextDocumentNotificationProcessorAsync(null, new DidChangeTextDocumentParams
            {
                TextDocument = new VersionedTextDocumentIdentifier { Uri = uri, Version = 2 },
                ContentChanges = new[]
                {
                    new TextDocumentContentChangeEvent
                    {
                        Range = new TextRangeStartAtZero(new TextPositionStartAtZero(0, 7), new TextPositionStartAtZero(1, 4)),
                        Text = "2\n from"
                    }
                }
            });

            Assert.Equal("select 2\n from dual;", service.Workspace.GetExistingFile(uri).Contents);

            await service.DidCloseTextDocumentNotificationProcessorAsync(null, new DidCloseTextDocumentParams { TextDocument = new TextDocumentIdentifier { Uri = uri } });
            // Once the file is closed, the workspace no longer holds it, and the lookup returns
            // null.
            Assert.Null(service.Workspace.GetExistingFile(uri));
        }
    }
}
