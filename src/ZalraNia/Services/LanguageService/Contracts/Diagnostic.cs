using ZalraNia.Contract;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.LanguageService.Contracts
{
    /// <summary>
    /// Severity of a diagnostic, with the values of the Language Server Protocol
    /// </summary>
    public enum DiagnosticSeverity
    {
        /// <summary>
        /// The editor reads these numbers as sent, so renumbering changes how a problem is shown.
        /// </summary>
        Error = 1,
        Warning = 2,
        Information = 3
    }

    /// <summary>
    /// A problem found in a script (an error of a statement, a compile error), shown by the editor at its range
    /// </summary>
    public class Diagnostic
    {
        /// <summary>
        /// Zero based, as in the Language Server Protocol.
        /// </summary>
        public TextRangeStartAtZero Range { get; set; }

        public DiagnosticSeverity Severity { get; set; }

        /// <summary>
        /// Error number, e.g. the ORA number
        /// </summary>
        public int? Code { get; set; }

        public string Source { get; set; }

        public string Message { get; set; }

        public object RelatedInformation { get; set; }
    }

    /// <summary>
    /// Parameters of textDocument/publishDiagnostics
    /// </summary>
    public class PublishDiagnosticParameters
    {
        /// <summary>
        /// Must be the URI the editor opened the script with, or the diagnostics are not shown on
        /// it.
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Each publish replaces the editor's earlier diagnostics for this URI, so an empty array
        /// clears them.
        /// </summary>
        public Diagnostic[] Diagnostics { get; set; }
    }

    /// <summary>
    /// textDocument/publishDiagnostics event
    /// </summary>
    public class PublishDiagnosticEvent
    {
        public static readonly EventStronglyTyped<PublishDiagnosticParameters> Event =
            EventStronglyTyped<PublishDiagnosticParameters>.GetInstance("textDocument/publishDiagnostics");
    }
}
