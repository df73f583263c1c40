/*
 * Payload of a close notification: the identifier of the closed document.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.Workspace.Contracts
{
    public class DidCloseTextDocumentParams
    {
        public TextDocumentIdentifier TextDocument { get; set; }
    }
}
