using System.Collections.Generic;
using System.Threading.Tasks;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Services.CodeNavigation.Contracts;
using ZalraNia.Services.Workspace;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.CodeNavigation
{
    /// <summary>
    /// Lists the symbols of the editor's scripts
    /// </summary>
    class CodeNavigationService : IHostedService
    {
        /// <summary>
        /// This is the only request this service answers.
        /// </summary>
        public override void Initialize(ICommunicationManager commManager)
        {
            commManager.AddRequestHandler(DocumentSymbolRequest.Type, HandleDocumentSymbolRequestAsync, true);
        }

        /// <summary>
        /// Answers textDocument/documentSymbol with the named statements of the workspace's copy of the script (procedures,
        /// functions, packages and their methods, types, triggers, tables...) as the SQL*Plus parser finds them; empty for
        /// a script that is not open
        /// </summary>
        internal Task<List<SymbolInformationResponse>> HandleDocumentSymbolRequestAsync(IContext<List<SymbolInformationResponse>> context,
            DocumentSymbolParams symbolParams)
        {
            // The second lambda turns any exception into an empty list. That is the same answer
            // the client gets for a script that is not open.
            return Requests.AnswerAsync(context, () =>
            {
                var symbols = new List<SymbolInformationResponse>();
                // A missing workspace service or workspace leaves document null, through the
                // null-conditional steps, so the answer is empty instead of an error.
                PLSQLScriptFile document = Factory.GetServiceRegistry().GetService<WorkspaceService>()?.Workspace?.GetExistingFile(symbolParams.TextDocument.Uri);
                if (document != null)
                {
                    // A new parser is built for each request and disposed once the symbols are
                    // read. It runs in parse mode on the text given to SymbolParse.
                    using (var parser = new OracleSQLPlusScriptParser(string.Empty, null, WorkingMode.Parse, ScriptSourceType.Text))
                    {
                        symbols = parser.SymbolParse(document.Contents);
                    }
                }
                // The body runs synchronously, so its list is wrapped in an already finished task.
                return Task.FromResult(symbols);
            }, ex => new List<SymbolInformationResponse>());
        }
    }
}
