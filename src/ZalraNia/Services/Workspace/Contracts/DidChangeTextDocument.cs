/*
 * Shapes the textDocument/didChange payload: a versioned document identifier plus an ordered list
 * of edits, each with a zero-based range, an optional length and replacement text.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.Workspace.Contracts
{
    public class DidChangeTextDocumentParams
    {
        public VersionedTextDocumentIdentifier TextDocument { get; set; }

        public TextDocumentContentChangeEvent[] ContentChanges { get; set; }
    }

    public class VersionedTextDocumentIdentifier : TextDocumentIdentifier
    {
        public int Version { get; set; }
    }

    public class TextDocumentContentChangeEvent
    {
        public TextRangeStartAtZero Range { get; set; }

        public int? RangeLength { get; set; }

        public string Text { get; set; }
    }
}
