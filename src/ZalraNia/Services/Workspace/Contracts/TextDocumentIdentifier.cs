using System.Diagnostics;

namespace ZalraNia.Services.Workspace.Contracts
{
    /// <summary>
    /// An item to transfer a text document from the client to the
    /// language server.
    /// </summary>
    [DebuggerDisplay("TextDocumentIdentifier = {Uri}")]
    public class TextDocumentIdentifier
    {
        /// <summary>
        /// The text document's URI.
        /// </summary>
        public string Uri { get; set; }
    }
}
