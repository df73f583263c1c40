using System.Diagnostics;

namespace ZalraNia.Services.Workspace.Contracts
{
    /// <summary>
    /// A parameter literal used in requests to pass a text
    /// document and a position inside that document.
    /// </summary>
    [DebuggerDisplay("TextDocumentPosition = {Position.Line}:{Position.Character}")]
    public class TextDocumentPositionParams
    {
        /// <summary>
        /// The text document's URI.
        /// </summary>
        public TextDocumentIdentifier TextDocument { get; set; }
        
        /// <summary>
        /// The position inside the text document.
        /// </summary>
        public TextPositionStartAtZero Position { get; set; }
    }
}
