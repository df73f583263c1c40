/*
 * Binds the textDocument/didClose method name to an EventStronglyTyped instance whose payload is
 * DidCloseTextDocumentParams.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.Workspace.Contracts
{
    public class DidCloseTextDocumentNotification
    {
        public static readonly EventStronglyTyped<DidCloseTextDocumentParams> Type
              = EventStronglyTyped<DidCloseTextDocumentParams>.GetInstance("textDocument/didClose");
    }
}
