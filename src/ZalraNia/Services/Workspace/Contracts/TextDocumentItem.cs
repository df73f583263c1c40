using ZalraNia.Contract;
using System.Diagnostics;

namespace ZalraNia.Services.Workspace.Contracts
{
    /// <summary>
    /// An item to transfer a text document from the client to the
    /// language server.
    /// </summary>    
    [DebuggerDisplay("TextDocumentItem = {Uri}")]
    public class TextDocumentItem
    {
        /// <summary>
        /// The text document's URI.
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// The text document's language identifier.
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// The version number of this document (it will strictly increase
        /// after each change, including undo/redo).
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// The content of the opened text document.
        /// </summary>
        public string Text { get; set; }
    }
}
