/*
 * Completion item kinds fixed at 0 through 24, a flag set choosing which data to fetch, and
 * database object kinds numbered 0 through 6.
 */
namespace Oracle.Tools.Shared.Intellisense
{
    public enum CompletionItemKind
    {
        Text = 0,
        Method = 1,
        Function = 2,
        Constructor = 3,
        Field = 4,
        Variable = 5,
        Class = 6,
        Interface = 7,
        Module = 8,
        Property = 9,
        Unit = 10,
        Value = 11,
        Enum = 12,
        Keyword = 13,
        Snippet = 14,
        Color = 15,
        File = 16,
        Reference = 17,
        Folder = 18,
        Enummember = 19,
        Constant = 20,
        Struct = 21,
        Event = 22,
        Operator = 23,
        Typeparameter = 24
    }

    /// <summary>
    /// Each value is a single bit (4 is unused), so members combine with bitwise OR; All is bit 1,
    /// not the union of the others.
    /// </summary>
    [System.Flags]
    public enum DataToFetch
    {
        All = 1,
        All_Objects = 2,
        All_Table_Columns = 8,

        Public_Synonyms = 16,
        All_Table_Columns_For_Non_Connected_User = 32
    }


    public enum OracleDBObjectType
    {
        Table = 0,
        Column = 1,
        Function = 2,
        Procedure = 3,
        View = 4,
        Synonym = 5,
        Sequence = 6
    }

}
