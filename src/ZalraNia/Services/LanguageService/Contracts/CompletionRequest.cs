using System.Collections.Generic;
using Oracle.Tools.Shared.Intellisense;
using ZalraNia.Contract;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.LanguageService.Contracts
{
    /// <summary>
    /// textDocument/completion: the names that may follow the words before a position of an open script
    /// </summary>
    public class CompletionRequest
    {
        /// <summary>
        /// The client sends this exact method name; the reply is the list of names that fit the
        /// position.
        /// </summary>
        public static readonly RequestStronglyTyped<TextDocumentPositionParams, List<CompletionItem>> Type =
            RequestStronglyTyped<TextDocumentPositionParams, List<CompletionItem>>.GetInstance("textDocument/completion");
    }
}
