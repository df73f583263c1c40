/*
 * Binds the textDocument/didChange method name to an EventStronglyTyped instance whose payload is
 * DidChangeTextDocumentParams.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.Workspace.Contracts
{
    public class DidChangeTextDocumentNotification
    {
        public static readonly EventStronglyTyped<DidChangeTextDocumentParams> Type
            = EventStronglyTyped<DidChangeTextDocumentParams>.GetInstance("textDocument/didChange");
    }
}
