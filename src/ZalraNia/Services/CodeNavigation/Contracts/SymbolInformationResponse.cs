using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.CodeNavigation.Contracts
{
    /// <summary>
    /// A named statement of a script (a procedure, function, package, a method of a package, a table...) with its range,
    /// as textDocument/documentSymbol answers it
    /// </summary>
    public class SymbolInformationResponse
    {
        public string Name { get; set; }

        /// <summary>
        /// Symbol kind of the Language Server Protocol
        /// </summary>
        public int Kind { get; set; }

        /// <summary>
        /// Name of the symbol that contains this one (the package of a method)
        /// </summary>
        public string ContainerName { get; set; }

        /// <summary>
        /// The statement's range in the script. The Language Server Protocol counts lines and
        /// characters from zero.
        /// </summary>
        public TextRangeStartAtZero Range { get; set; }
    }
}
