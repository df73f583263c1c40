namespace ZalraNia.Services.LanguageService.Contracts
{
    /// <summary>
    /// What the words before the cursor are read for
    /// </summary>
    public enum TokenSource
    {
        /// <summary>
        /// Completion: the dotted name that ends at the cursor
        /// </summary>
        AutoComplete,

        /// <summary>
        /// Signature help: the name before the open parenthesis that the cursor is in
        /// </summary>
        MethodParameter
    }

    /// <summary>
    /// How the words before the cursor end
    /// </summary>
    public enum TokenTerminator
    {
        None,

        /// <summary>
        /// With a dot: the members of the named object (or the objects of the named schema) are asked for
        /// </summary>
        EndWithDOT,

        /// <summary>
        /// Inside the parentheses of a call with no name before them
        /// </summary>
        EndForSignatureProvider
    }

    /// <summary>
    /// A position of a document (0 based) at which the words before the cursor are read
    /// </summary>
    public class TokenRequestParameter
    {
        public int Line { get; set; }

        /// <summary>
        /// Zero based like Line; the words read are those before this column.
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// Decides which words are read: the dotted name ending at the cursor, or the name before
        /// the open parenthesis.
        /// </summary>
        public TokenSource Source { get; set; }
    }
}
