/*
 * Payload of an open notification: the opened document with its text.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.Workspace.Contracts
{
    public class DidOpenTextDocumentParams
    {
        public TextDocumentItem TextDocument { get; set; }
    }
}
