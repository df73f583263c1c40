/*
 * Binds the textDocument/didOpen method name to an EventStronglyTyped instance whose payload is
 * DidOpenTextDocumentParams.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.Workspace.Contracts
{
    public class DidOpenTextDocumentNotification
    {
        public static readonly EventStronglyTyped<DidOpenTextDocumentParams> Type
                = EventStronglyTyped<DidOpenTextDocumentParams>.GetInstance("textDocument/didOpen");
    }
}
