using System.Collections.Generic;
using ZalraNia.Contract;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.CodeNavigation.Contracts
{
    /// <summary>
    /// Parameters of textDocument/documentSymbol
    /// </summary>
    public class DocumentSymbolParams
    {
        /// <summary>
        /// The service looks the script up in the workspace by TextDocument.Uri.
        /// </summary>
        public TextDocumentIdentifier TextDocument { get; set; }
    }

    /// <summary>
    /// textDocument/documentSymbol: the named statements of an open script with their ranges
    /// </summary>
    public class DocumentSymbolRequest
    {
        /// <summary>
        /// The method name is the Language Server Protocol's documentSymbol request. Renaming it
        /// breaks the pairing with the client.
        /// </summary>
        public static readonly RequestStronglyTyped<DocumentSymbolParams, List<SymbolInformationResponse>> Type =
            RequestStronglyTyped<DocumentSymbolParams, List<SymbolInformationResponse>>.GetInstance("textDocument/documentSymbol");
    }
}
